/*
 * Plain data classes for two shapes of a JSON metadata record, read and written with
 * Newtonsoft.Json. FaMetaDataV5 keeps only Search, Label and Free in JSON, while FaMetaDataV6
 * exposes every property and nests its SVG data as Svgs → Classic → Solid and its style lists
 * under FamilyStylesByLicense.
 */
using Newtonsoft.Json;

namespace Silver.Blazor.Editor.Models
{
    public class FaMetaDataV5
    {
        /// <summary>
        /// Newtonsoft's JsonIgnore skips a member when reading as well as writing, so these members
        /// stay null after deserialization.
        /// </summary>
        [JsonIgnore]
        public List<string> Changes { get; set; }
        [JsonIgnore]
        public List<object> Ligatures { get; set; }
        public Search Search { get; set; }
        [JsonIgnore]
        public List<string> Styles { get; set; }
        [JsonIgnore]
        public string Unicode { get; set; }
        public string Label { get; set; }
        [JsonIgnore]
        public bool Voted { get; set; }
        [JsonIgnore]
        public Svg Svg { get; set; }
        public List<string> Free { get; set; }
    }

    public class Brands
    {
        public long Last_modified { get; set; }
        public string Raw { get; set; }
        public List<string> ViewBox { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string Path { get; set; }
    }

    public class Svg
    {
        public Brands Brands { get; set; }
    }

    public class Search
    {
        public List<string> Terms { get; set; }
    }

    public class FaMetaDataV6
    {
        public List<string> Changes { get; set; }
        public List<string> Ligatures { get; set; }
        public Search Search { get; set; }
        public string Unicode { get; set; }
        public string Label { get; set; }
        public bool Voted { get; set; }
        public Svgs Svgs { get; set; }
        public FamilyStylesByLicense FamilyStylesByLicense { get; set; }
    }
    
    public class Solid
    {
        public int LastModified { get; set; }
        public string Raw { get; set; }
        /// <summary>
        /// Numbers here, whereas Brands.ViewBox in the V5 shape holds strings.
        /// </summary>
        public List<int> ViewBox { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string Path { get; set; }
    }

    public class Classic
    {
        public Solid Solid { get; set; }
    }

    public class Svgs
    {
        public Classic Classic { get; set; }
    }
    public class Style
    {
        public string Family { get; set; }
        /// <summary>
        /// A member cannot share the name of its enclosing type, so the property carries an
        /// underscore and the attribute maps it to the JSON key "style".
        /// </summary>
        [JsonProperty("style")]
        public string _Style { get; set; }
    }
    public class FamilyStylesByLicense
    {
        public List<Style> Free { get; set; }
        public List<Style> Pro { get; set; }
    }
}
