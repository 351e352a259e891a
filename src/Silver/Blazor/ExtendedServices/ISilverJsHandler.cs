namespace Silver.Blazor.ExtendedServices
{
    /// <summary>
    /// Calls the editor's JavaScript (wwwroot/silver-editor.js).
    /// </summary>
    public interface ISilverJsHandler
    {
        /// <summary>
        /// Copies text to the clipboard.
        /// </summary>
        /// <param name="text">The text.</param>
        Task CopyToClipboard(string text);

        /// <summary>
        /// Lets the knob (range input) with this id be turned by dragging or by the mouse wheel.
        /// </summary>
        /// <param name="elementId">The id of the knob's input.</param>
        Task WatchKnobRolling(string elementId);
    }
}
