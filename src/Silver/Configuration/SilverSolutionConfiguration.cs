using Silver.Models.EditModel;

namespace Silver.Configuration
{
    /// <summary>
    /// The configuration of one solution.
    /// </summary>
    public class SilverSolutionConfiguration
    {
        /// <summary>
        /// Gets or sets the solution id.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the solution name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the directories of the solution.
        /// </summary>
        public DirectoryManagement DirectoryManagement { get; set; } = new DirectoryManagement();

        /// <summary>
        /// Gets or sets the outgoing authorization profiles.
        /// </summary>
        public SolutionAuthorizations Authorizations { get; set; } = new SolutionAuthorizations();

        /// <summary>
        /// Gets or sets the OLE DB domains.
        /// </summary>
        public List<OleDBEditModel> OleDBDomains { get; set; } = new List<OleDBEditModel>();

        /// <summary>
        /// Gets or sets the OData domains.
        /// </summary>
        public List<OdataEditModel> OdataDomains { get; set; } = new List<OdataEditModel>();
    }
}
