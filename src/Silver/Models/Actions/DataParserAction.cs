namespace Silver.Models.Actions
{
    /// <summary>
    /// An action that parses data (files or text) into variables.
    /// </summary>
    public class DataParserAction : IAction
    {
        /// <inheritdoc/>
        public List<ActionVariableMeta> Variables { get; set; } = new List<ActionVariableMeta>();
    }
}
