namespace Silver.Application
{
    /// <summary>
    /// Names the business entities that hold the internal and the external users of a solution.
    /// </summary>
    public class SolutionAccessControllers
    {
        /// <summary>
        /// Gets or sets the name of the business entity of internal users.
        /// </summary>
        public string InternalAccessController { get; set; }

        /// <summary>
        /// Gets or sets the name of the business entity of external users.
        /// </summary>
        public string ExternalAccessController { get; set; }
    }
}
