namespace Silver.Configuration
{
    /// <summary>
    /// The outgoing authorization settings of a solution.
    /// </summary>
    public class SolutionAuthorizations
    {
        /// <summary>
        /// Gets or sets the authorization profiles.
        /// </summary>
        public List<AuthorizationProfile> Profiles { get; set; } = new List<AuthorizationProfile>();
    }
}
