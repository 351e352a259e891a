namespace Silver.Application.Components
{
    /// <summary>
    /// A component that can be embedded in an application page.
    /// </summary>
    public interface IEmbbedableComponent
    {
        /// <summary>
        /// Gets the display name of the component.
        /// </summary>
        string ComponentName { get; }

        /// <summary>
        /// Gets the description of the component.
        /// </summary>
        string ComponentDescription { get; }
    }
}
