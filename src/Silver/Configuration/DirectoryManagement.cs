namespace Silver.Configuration
{
    /// <summary>
    /// The directories a solution works with.
    /// </summary>
    public class DirectoryManagement
    {
        /// <summary>
        /// Gets or sets the directories.
        /// </summary>
        public List<SolutionDirectory> Directories { get; set; } = new List<SolutionDirectory>();
    }
}
