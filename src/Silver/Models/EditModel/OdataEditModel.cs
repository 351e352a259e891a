namespace Silver.Models.EditModel
{
    /// <summary>
    /// An OData domain: a server reached at an address.
    /// </summary>
    public class OdataEditModel
    {
        /// <summary>
        /// Gets or sets the domain name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the address of the OData server.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the identifiers of the domain.
        /// </summary>
        public List<string> Identifiers { get; set; } = new List<string>();
    }
}
