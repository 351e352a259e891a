namespace Silver.Models.EditModel
{
    /// <summary>
    /// An OLE DB domain: a database reached through a connection string.
    /// </summary>
    public class OleDBEditModel
    {
        /// <summary>
        /// Gets or sets the domain name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the identifiers of the domain.
        /// </summary>
        public List<string> Identifiers { get; set; } = new List<string>();
    }
}
