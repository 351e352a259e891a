namespace Silver.Models.EditModel
{
    /// <summary>
    /// Tells whether a model has changed.
    /// </summary>
    public interface IChangeTracker
    {
        /// <summary>
        /// Gets a value indicating whether the model has unsaved changes.
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        /// Raised on each change of the model.
        /// </summary>
        event Action Changed;
    }
}
