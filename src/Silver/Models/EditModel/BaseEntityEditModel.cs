namespace Silver.Models.EditModel
{
    /// <summary>
    /// A base entity: a table or entity set of a domain with its properties.
    /// </summary>
    public class BaseEntityEditModel
    {
        /// <summary>
        /// Gets or sets the base entity name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        public BaseEntityProperties Properties { get; set; } = new BaseEntityProperties();
    }
}
