/*
 * Edits a SilverButtonStyle in place through a table of switches, text boxes, an icon picker and a
 * live StyleButton preview. Every control writes straight into the ButtonStyle object the parent
 * passed, so the parent sees edits through that shared reference; no change callback is raised.
 * OnParametersSet replaces a null ButtonStyle with a new default instance before the first render,
 * and it seeds the two copy fields. The CustomText flag decides whether the button-text editor
 * appears in the last row.
 */
using Silver.Application.Components;

#nullable disable

namespace Silver.Blazor.Editor.Components.General
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Silver.Blazor.Components.General;
    using Silver.Blazor.Editor.Components.General.IconPicker;
    using Silver.Models.SilverModels;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Inputs;
    using System;
    using System.Linq.Expressions;
    /// <summary>
    /// Code behind for ButtonStyleComponent
    /// </summary>
    public class ButtonStyleComponent : SilverSolutionComponentBase
    {

        /// <summary>
        /// <see cref="SilverButtonStyle"/>
        /// </summary>
        [Parameter]
        public SilverButtonStyle ButtonStyle { get; set; }

        /// <summary>
        /// Indicates to show the text argument or not
        /// </summary>
        [Parameter]
        public bool CustomText { get; set; }

        /// <summary>
        /// Copy of the icon text, updated on every input event and when the picker chooses an icon,
        /// and seeded from ButtonStyle.Icon in OnParametersSet.
        /// </summary>
        private string copyActionIcon = "";

        /// <summary>
        /// Copy of the button class text, kept the same way as copyActionIcon from the class text
        /// box's input events.
        /// </summary>
        private string copyActionButtonClass = "";

        /// <inheritdoc />
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // After OnParametersSet this is not null, because a null parameter is replaced there.
            if (this.ButtonStyle == null)
            {
                return;
            }

            // A fixed table layout keeps the four columns from resizing with their contents, so
            // the rows stay aligned as text is typed.
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-sm p-2 w-100 table-valign-center");
            builder.AddAttribute(2, "style", "table-layout:fixed;");
            builder.OpenElement(3, "tbody");

            builder.OpenElement(4, "tr");
            builder.AddMarkupContent(5, "<td>Icon Only</td>");
            builder.OpenElement(6, "td");
            builder.OpenComponent<SfSwitch<bool>>(7);
            builder.AddComponentParameter(8, "Checked", this.ButtonStyle.IconOnly);
            // The switch writes IconOnly directly on the shared style object, and the preview
            // picks up the change on the re-render that follows the event.
            builder.AddComponentParameter(9, "CheckedChanged", EventCallback.Factory.Create<bool>(this, isChecked => this.ButtonStyle.IconOnly = isChecked));
            builder.AddComponentParameter(10, "CheckedExpression", (Expression<Func<bool>>)(() => this.ButtonStyle.IconOnly));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(12, "<td>Icon First</td>");
            builder.OpenElement(13, "td");
            builder.OpenComponent<SfSwitch<bool>>(14);
            builder.AddComponentParameter(15, "Checked", this.ButtonStyle.IconFirst);
            builder.AddComponentParameter(16, "CheckedChanged", EventCallback.Factory.Create<bool>(this, isChecked => this.ButtonStyle.IconFirst = isChecked));
            builder.AddComponentParameter(17, "CheckedExpression", (Expression<Func<bool>>)(() => this.ButtonStyle.IconFirst));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "tr");
            builder.AddMarkupContent(20, "<td>Icon</td>");
            builder.OpenElement(21, "td");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "d-flex absolute-text-button-wrapper icon-picker");
            builder.OpenComponent<SfTextBox>(24);
            // The oninput handler tracks keystrokes into copyActionIcon. The Value binding
            // alongside it writes ButtonStyle.Icon only when the text box raises ValueChanged.
            builder.AddComponentParameter(25, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, x => this.copyActionIcon = x.Value.ToString()));
            builder.AddComponentParameter(26, "Value", this.ButtonStyle.Icon);
            builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, text => this.ButtonStyle.Icon = text));
            builder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => this.ButtonStyle.Icon));
            builder.CloseComponent();
            builder.OpenComponent<IconPicker.IconPicker>(30);
            // A picked icon updates both the style and the copy, so the text box and preview show
            // it on the next render.
            builder.AddComponentParameter(31, "IconPicked", EventCallback.Factory.Create<string>(this, icon =>
            {
                this.ButtonStyle.Icon = icon;
                this.copyActionIcon = icon;
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(33, "<td>Button Class</td>");
            builder.OpenElement(34, "td");
            builder.OpenComponent<SfTextBox>(35);
            // Mirrors the class text box into copyActionButtonClass as it is typed, while
            // ValueChanged below commits it to ButtonStyle.ButtonClass.
            builder.AddComponentParameter(36, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, x => this.copyActionButtonClass = x.Value.ToString()));
            builder.AddComponentParameter(37, "Value", this.ButtonStyle.ButtonClass);
            builder.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<string>(this, text => this.ButtonStyle.ButtonClass = text));
            builder.AddComponentParameter(39, "ValueExpression", (Expression<Func<string>>)(() => this.ButtonStyle.ButtonClass));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(41, "tr");
            // Without CustomText the text label and editor are replaced by two empty cells, so the
            // preview still sits in the third and fourth columns.
            if (this.CustomText)
            {
                builder.AddMarkupContent(42, "<td>Text</td>");
                builder.OpenElement(43, "td");
                builder.OpenComponent<SfTextBox>(44);
                // Unlike the icon and class boxes, this oninput handler writes ButtonText itself
                // on every keystroke, so the preview follows the typing.
                builder.AddComponentParameter(45, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, x => this.ButtonStyle.ButtonText = x.Value.ToString()));
                builder.AddComponentParameter(46, "Value", this.ButtonStyle.ButtonText);
                builder.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, text => this.ButtonStyle.ButtonText = text));
                builder.AddComponentParameter(48, "ValueExpression", (Expression<Func<string>>)(() => this.ButtonStyle.ButtonText));
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(49, "<td></td>\n                    <td></td>");
            }
            builder.AddMarkupContent(50, "<td>\n                    Button Preview\n                </td>");
            builder.OpenElement(51, "td");
            // The preview receives the same object being edited, so it reflects every change
            // above.
            builder.OpenComponent<StyleButton>(52);
            builder.AddComponentParameter(53, "ButtonStyle", this.ButtonStyle);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <inheritdoc />
        protected override void OnParametersSet()
        {
            if (this.ButtonStyle != null)
            {
                // Only non-empty values overwrite the copies. An empty Icon or ButtonClass leaves
                // the previous copy in place.
                if (!string.IsNullOrEmpty(this.ButtonStyle.Icon))
                {
                    this.copyActionIcon = this.ButtonStyle.Icon;
                }
                if (!string.IsNullOrEmpty(this.ButtonStyle.ButtonClass))
                {
                    this.copyActionButtonClass = this.ButtonStyle.ButtonClass;
                }
            }
            else
            {
                // The new default instance lives only in this component; a parent that passed null
                // keeps its null and does not see these edits.
                this.ButtonStyle = new SilverButtonStyle();
            }
        }
    }
}
