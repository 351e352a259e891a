/*
 * Edits a CSS declaration string in a text box next to a small preview box styled with that
 * string. Value is two-way bound. Its setter raises ValueChanged only when the text actually
 * changes, so the parent is notified on edits but not on re-assignments of the same value.
 */
using Silver.Application.Components;

#nullable disable

namespace Silver.Blazor.Editor.Components.General
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Syncfusion.Blazor.Inputs;
    using System;
    using System.Linq.Expressions;
    /// <summary>
    /// Code behind for CssStyleEditor component
    /// </summary>
    public class CssStyleEditor : SilverSolutionComponentBase
    {
        /// <summary>
        /// Event callback to notify the css change
        /// </summary>
        [Parameter] public EventCallback<string> ValueChanged { get; set; }

        /// <summary>
        /// Backing store for Value.
        /// </summary>
        private string _value;
        /// <summary>
        /// Value of the css stling
        /// </summary>
        [Parameter]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The callback is raised before the new value is stored and is not awaited. An
                // identical value, including null assigned over null, raises nothing.
                if (_value != value)
                {
                    ValueChanged.InvokeAsync(value);
                    _value = value;
                }

            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center");
            builder.OpenComponent<SfTextBox>(2);
            builder.AddComponentParameter(3, "Value", this.Value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, style => this.Value = style));
            builder.AddComponentParameter(5, "ValueExpression", (Expression<Func<string>>)(() => this.Value));
            builder.CloseComponent();
            builder.OpenElement(7, "div");
            // The preview's style is a fixed prefix followed by Value. For example,
            // "background:red;" yields "height:80%;width:50px;background:red;". Because later CSS
            // declarations win, a Value containing width or height overrides the prefix.
            builder.AddAttribute(8, "style", "height:80%;width:50px;" + this.Value);
            builder.AddMarkupContent(9, "\n        Preview\n    ");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
