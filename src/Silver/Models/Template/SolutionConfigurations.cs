namespace Silver.Models.Template
{
    /// <summary>
    /// The template configurations of a solution.
    /// </summary>
    public class SolutionConfigurations
    {
        /// <summary>
        /// Gets or sets the cards of the business entities.
        /// </summary>
        public List<BeCard> BusinessEntityCards { get; set; } = new List<BeCard>();
    }
}
