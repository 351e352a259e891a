/*
 * Wraps child content in a div and follows it with a tooltip span nested inside an
 * absolute-wrapper span, with the Show parameter deciding whether the tooltip text is visible.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.General
{
    public class NotificationTooltipComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }
        [Parameter]
        public string? Text { get; set; }
        [Parameter]
        public bool Show { get; set; } = false;
        [Parameter]
        public string? CssString { get; set; }
        [Parameter]
        public string? CssStringSpan { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // A null CssString or CssStringSpan concatenates as an empty string, so the class
            // attribute always keeps its fixed part plus a trailing space.
            builder.AddAttribute(1, "class", "tooltip-wrapper " + CssString);
            builder.AddContent(2, ChildContent);
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "absolute-wrapper");
            builder.OpenElement(5, "span");
            // When Show is false the tooltip-span class is swapped for d-none, so the text stays
            // in the markup but carries the hiding class instead.
            builder.AddAttribute(6, "class", (Show ? "tooltip-span" : "d-none") + " " + CssStringSpan);
            builder.AddContent(7, Text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
