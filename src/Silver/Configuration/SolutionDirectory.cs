namespace Silver.Configuration
{
    /// <summary>
    /// A named directory of a solution.
    /// </summary>
    public class SolutionDirectory
    {
        /// <summary>
        /// Gets or sets the name shown for the directory.
        /// </summary>
        public string DirectoryName { get; set; }

        /// <summary>
        /// Gets or sets the path of the directory on disk.
        /// </summary>
        public string Path { get; set; }
    }
}
