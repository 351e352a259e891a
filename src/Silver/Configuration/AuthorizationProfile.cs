namespace Silver.Configuration
{
    /// <summary>
    /// An outgoing authorization profile used when calling an external server.
    /// </summary>
    public class AuthorizationProfile
    {
        /// <summary>
        /// Gets or sets the profile id.
        /// </summary>
        public string ProfileId { get; set; }

        /// <summary>
        /// Gets or sets the profile name.
        /// </summary>
        public string Name { get; set; }
    }
}
