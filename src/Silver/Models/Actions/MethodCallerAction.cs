namespace Silver.Models.Actions
{
    /// <summary>
    /// An action that calls a controller method.
    /// </summary>
    public class MethodCallerAction : IAction
    {
        /// <inheritdoc/>
        public List<ActionVariableMeta> Variables { get; set; } = new List<ActionVariableMeta>();
    }
}
