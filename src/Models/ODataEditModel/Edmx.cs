using System.Xml.Serialization;

namespace Silver.Blazor.Editor.Models.ODataEditModel
{
    /// <summary>
    /// XML namespaces of an OData CSDL v4 metadata document.
    /// </summary>
    public static class ODataNamespaces
    {
        /// <summary>Namespace of the Edmx and DataServices elements.</summary>
        public const string Edmx = "http://docs.oasis-open.org/odata/ns/edmx";
        /// <summary>Namespace of the schema elements.</summary>
        public const string Edm = "http://docs.oasis-open.org/odata/ns/edm";
    }

    /// <summary>
    /// Root of an OData <c>$metadata</c> document.
    /// </summary>
    [XmlRoot("Edmx", Namespace = ODataNamespaces.Edmx)]
    public class Edmx
    {
        /// <summary>Gets or sets the CSDL version.</summary>
        [XmlAttribute] public string Version { get; set; }

        /// <summary>Gets or sets the data services holding the schemas.</summary>
        [XmlElement("DataServices", Namespace = ODataNamespaces.Edmx)]
        public DataServices DataServices { get; set; }
    }

    /// <summary>
    /// The DataServices element: the schemas of the service.
    /// </summary>
    public class DataServices
    {
        /// <summary>Gets or sets the schemas.</summary>
        [XmlElement("Schema", Namespace = ODataNamespaces.Edm)]
        public List<Schema> Schema { get; set; } = new();
    }

    /// <summary>
    /// A schema: its entity types and entity container.
    /// </summary>
    public class Schema
    {
        /// <summary>Gets or sets the schema namespace.</summary>
        [XmlAttribute] public string Namespace { get; set; }

        /// <summary>Gets or sets the entity types.</summary>
        [XmlElement("EntityType", Namespace = ODataNamespaces.Edm)]
        public List<EntityType> EntityType { get; set; } = new();

        /// <summary>Gets or sets the entity container.</summary>
        [XmlElement("EntityContainer", Namespace = ODataNamespaces.Edm)]
        public EntityContainer EntityContainer { get; set; }
    }

    /// <summary>
    /// The entity container: the entity sets the service exposes.
    /// </summary>
    public class EntityContainer
    {
        /// <summary>Gets or sets the container name.</summary>
        [XmlAttribute] public string Name { get; set; }

        /// <summary>Gets or sets the entity sets.</summary>
        [XmlElement("EntitySet", Namespace = ODataNamespaces.Edm)]
        public List<EntitySet> EntitySetList { get; set; } = new();
    }

    /// <summary>
    /// An entity type and its structural properties.
    /// </summary>
    public class EntityType
    {
        /// <summary>Gets or sets the type name.</summary>
        [XmlAttribute] public string Name { get; set; }

        /// <summary>Gets or sets the structural properties.</summary>
        [XmlElement("Property", Namespace = ODataNamespaces.Edm)]
        public List<Property> Property { get; set; } = new();
    }

    /// <summary>
    /// An entity set: its name and the qualified name of its entity type.
    /// </summary>
    public class EntitySet
    {
        /// <summary>Gets or sets the set name.</summary>
        [XmlAttribute] public string Name { get; set; }

        /// <summary>Gets or sets the qualified name of the entity type.</summary>
        [XmlAttribute] public string EntityType { get; set; }
    }

    /// <summary>
    /// A structural property of an entity type.
    /// </summary>
    public class Property
    {
        /// <summary>Gets or sets the property name.</summary>
        [XmlAttribute] public string Name { get; set; }

        /// <summary>Gets or sets the EDM type, for example <c>Edm.Int32</c>.</summary>
        [XmlAttribute] public string Type { get; set; }

        /// <summary>Gets or sets whether the property may be null (true when the attribute is absent).</summary>
        [XmlAttribute] public bool Nullable { get; set; } = true;
    }
}
