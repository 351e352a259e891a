namespace Silver.Models.EditModel.Lookup
{
    /// <summary>
    /// A lookup of the solution.
    /// </summary>
    public class LookUpEditModel
    {
        /// <summary>
        /// Gets or sets the lookup name.
        /// </summary>
        public string Name { get; set; }
    }
}
