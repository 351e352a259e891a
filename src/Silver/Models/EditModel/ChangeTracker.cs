namespace Silver.Models.EditModel
{
    /// <summary>
    /// Records that a model has changed and raises <see cref="Changed"/>.
    /// </summary>
    public class ChangeTracker : IChangeTracker
    {
        /// <inheritdoc/>
        public bool HasChanges { get; private set; }

        /// <inheritdoc/>
        public event Action Changed;

        /// <summary>
        /// Marks the model as changed and raises <see cref="Changed"/>.
        /// </summary>
        public void MarkChanged()
        {
            HasChanges = true;
            Changed?.Invoke();
        }
    }
}
