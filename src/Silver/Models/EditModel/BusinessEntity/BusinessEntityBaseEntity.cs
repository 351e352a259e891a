namespace Silver.Models.EditModel.BusinessEntity
{
    /// <summary>
    /// A base entity linked by a business entity, with the properties the business entity takes from it.
    /// </summary>
    public class BusinessEntityBaseEntity
    {
        /// <summary>
        /// Gets or sets the base entity name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the role of the link: "Main" for the main base entity.
        /// </summary>
        public string Behaviour { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        public List<Silver.Models.EditModel.Property> Property { get; set; } = new List<Silver.Models.EditModel.Property>();
    }
}
