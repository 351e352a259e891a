namespace Silver.BusinessEntities
{
    /// <summary>
    /// A business entity property and the name it is mapped to.
    /// </summary>
    public class BusinessEntityProperty
    {
        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name the property is mapped to.
        /// </summary>
        public string MappingPropertyName { get; set; }
    }
}
