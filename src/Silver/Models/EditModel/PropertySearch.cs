namespace Silver.Models.EditModel
{
    /// <summary>
    /// The search settings of a business entity property.
    /// </summary>
    public class PropertySearch
    {
        /// <summary>
        /// Gets or sets whether the property can be searched ("true"/"false"; null when not set).
        /// </summary>
        public string SearchField { get; set; }
    }
}
