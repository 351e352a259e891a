namespace Silver.Models.EditModel
{
    /// <summary>
    /// The properties of a base entity.
    /// </summary>
    public class BaseEntityProperties
    {
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        public List<Property> Property { get; set; } = new List<Property>();
    }
}
