/*
 * Renders one clickable card for a single icon view model: an icon element whose CSS classes come
 * from the model's Icon string, with the model's IconName as a caption beneath it. Clicking
 * anywhere on the card hands that model to the parent through IconSelected. Nothing is rendered
 * while IconViewModel is null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Threading.Tasks;
using static Silver.Blazor.Editor.Components.General.IconPicker.IconPicker;

namespace Silver.Blazor.Editor.Components.General.IconPicker
{
    public class IconCardComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public FaViewModel IconViewModel { get; set; }

        [Parameter]
        public EventCallback<FaViewModel> IconSelected { get; set; }

        private bool isLoading = true;

        /// <summary>
        /// The sequence numbers are fixed literals so Blazor's diffing can match elements between
        /// renders; keep them unique and unchanged within this method when editing the markup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (IconViewModel != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "card d-flex justify-content-between icon-card");
                // The lambda reads IconViewModel when the click happens, not when the card is
                // rendered. Passing this as the receiver makes the card re-render after the
                // handler completes.
                builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectIcon(IconViewModel)));
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "align-self-center h-50 d-flex");
                builder.OpenElement(5, "i");
                // Icon is used as class text, element id and tooltip; for example, an Icon of "fas
                // fa-star" gives the class "align-self-center fas fa-star fa-2x".
                builder.AddAttribute(6, "class", "align-self-center " + IconViewModel.Icon + " fa-2x");
                builder.AddAttribute(7, "id", IconViewModel.Icon);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(8, "\n        ");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "h-50 align-self-center item-name");
                builder.AddAttribute(11, "title", IconViewModel.Icon);
                builder.OpenElement(12, "span");
                builder.AddAttribute(13, "class");
                builder.AddContent(14, IconViewModel.IconName);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            base.OnParametersSet();
        }


        /// <summary>
        /// Awaits the parent's handler; when no handler is bound, the default EventCallback
        /// completes without doing anything.
        /// </summary>
        private async Task SelectIcon(FaViewModel icon)
        {
            await this.IconSelected.InvokeAsync(icon);
        }
    }
}
