namespace Silver.Configuration
{
    /// <summary>
    /// The application configuration: the solutions it knows and where they are stored.
    /// </summary>
    public class SilverApplicationConfiguration
    {
        /// <summary>
        /// Gets or sets the configuration of the running application.
        /// </summary>
        public static SilverApplicationConfiguration StaticApplicationConfiguration { get; set; } = new SilverApplicationConfiguration();

        /// <summary>
        /// Gets or sets the configurations of the solutions.
        /// </summary>
        public List<SilverSolutionConfiguration> Solutions { get; set; } = new List<SilverSolutionConfiguration>();

        /// <summary>
        /// Gets or sets the folder where each solution is saved as &lt;ID&gt;.json.
        /// </summary>
        public string SolutionsFolder { get; set; }

        /// <summary>
        /// Gets or sets the file this configuration is saved to.
        /// </summary>
        public string ConfigurationFilePath { get; set; }
    }
}
