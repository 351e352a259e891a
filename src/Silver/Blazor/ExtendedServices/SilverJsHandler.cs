using Microsoft.JSInterop;

namespace Silver.Blazor.ExtendedServices
{
    /// <summary>
    /// Calls the functions of <c>window.silverEditor</c> (wwwroot/silver-editor.js).
    /// </summary>
    public class SilverJsHandler : ISilverJsHandler
    {
        private readonly IJSRuntime js;

        /// <summary>
        /// Initializes a new instance of the <see cref="SilverJsHandler"/> class.
        /// </summary>
        /// <param name="js">The JavaScript runtime.</param>
        public SilverJsHandler(IJSRuntime js)
        {
            this.js = js;
        }

        /// <inheritdoc/>
        public async Task CopyToClipboard(string text)
        {
            await js.InvokeVoidAsync("silverEditor.copyToClipboard", text);
        }

        /// <inheritdoc/>
        public async Task WatchKnobRolling(string elementId)
        {
            await js.InvokeVoidAsync("silverEditor.watchKnobRolling", elementId);
        }
    }
}
