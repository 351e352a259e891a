/*
 * Renders a div that holds the tooltip text in a span followed by the child content, with no show
 * or hide switch. Both CSS parameters are appended to fixed class names.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Silver.Blazor.Editor.Components.General
{
    public class TooltipComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }
        [Parameter]
        public string? Text { get; set; }
        [Parameter]
        public string? CssString { get; set; }
        [Parameter]
        public string? CssStringSpan { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tooltip-wrapper " + CssString);
            builder.OpenElement(2, "span");
            // Unlike the notification tooltip, the span always gets tooltip-span and comes before
            // the child content.
            builder.AddAttribute(3, "class", "tooltip-span " + CssStringSpan);
            builder.AddContent(4, Text);
            builder.CloseElement();
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
        }
    }
}
