namespace Silver.Models.EditModel
{
    /// <summary>
    /// An edit model whose changes are tracked.
    /// </summary>
    public interface IBaseEditModel
    {
        /// <summary>
        /// Gets the tracker told about each change of the model.
        /// </summary>
        IChangeTracker ChangeTracker { get; }

        /// <summary>
        /// Attaches the tracker to tell about the changes of the model.
        /// </summary>
        /// <param name="tracker">The tracker.</param>
        void AttachTracker(ChangeTracker tracker);
    }
}
