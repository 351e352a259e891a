namespace Silver.Models.Actions
{
    /// <summary>
    /// A suggestion offered while typing a dynamic variable.
    /// </summary>
    public class MonacoSuggestionModel
    {
        /// <summary>
        /// Gets or sets the name shown in the suggestion list.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the text inserted when the suggestion is chosen.
        /// </summary>
        public string InsertText { get; set; }
    }
}
