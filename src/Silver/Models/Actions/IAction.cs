namespace Silver.Models.Actions
{
    /// <summary>
    /// An action of a controller method with the variables it provides to the actions after it.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Gets or sets the variables of the action.
        /// </summary>
        List<ActionVariableMeta> Variables { get; set; }

        /// <summary>
        /// Gets the variables that match a condition.
        /// </summary>
        /// <param name="predicate">The condition.</param>
        /// <returns>The matching variables.</returns>
        List<ActionVariableMeta> GetActionVariables(Func<ActionVariableMeta, bool> predicate)
        {
            return (Variables ?? new List<ActionVariableMeta>()).Where(predicate).ToList();
        }

        /// <summary>
        /// Gets the collection variables.
        /// </summary>
        /// <returns>The variables whose kind is <see cref="ActionVariableTypes.Collection"/>.</returns>
        List<ActionVariableMeta> GetCollectionVariables()
        {
            return GetActionVariables(x => x.Variable == nameof(ActionVariableTypes.Collection));
        }

        /// <summary>
        /// Gets the data variables.
        /// </summary>
        /// <returns>The variables whose kind is <see cref="ActionVariableTypes.Data"/>.</returns>
        List<ActionVariableMeta> GetDataVariables()
        {
            return GetActionVariables(x => x.Variable == nameof(ActionVariableTypes.Data));
        }
    }
}
