/*
 * Lets the user pick one incoming variable from variable metadata supplied by the parent, shown as
 * a Syncfusion drop-down; when the list is null or empty it shows a fixed message instead. The
 * drop-down's value is the chosen item's SourceActionId. That value is written back through the
 * Value property, whose setter notifies the parent through the ValueChanged action. Choosing an
 * item also forwards the whole item through OnInputSelect, so the parent can use either the id
 * string or the full metadata.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models;
using Silver.Models.Actions;
using Syncfusion.Blazor.DropDowns;

namespace Silver.Blazor.Editor.Components.General.SilverVariable;

public class SilverIncomingVariableDataSelectorComponent:SilverSolutionComponentBase
{
    /// <summary>
    /// Input with type List of ActionVariableMeta
    /// </summary>
    [Parameter]
    public List<ActionVariableMeta> DataSourceInput { get; set; }

    private string value;

    [Parameter]
    public string Value
    {
        get => value;
        set
        {
            // Notifies only for a non-empty value that differs from the stored one, so clearing to
            // null or "" updates silently. The setter also runs when the parent passes Value as a
            // parameter, so a parent change from "a" to "b" calls ValueChanged("b") back to the
            // parent as well.
            if (!string.IsNullOrEmpty(value)&&this.value!= value)
            {
                this.ValueChanged?.Invoke(value);
            }
            // Stored on every set, including empty and unchanged values.
            this.value = value;
        }
    }

    /// <summary>
    /// A plain Action rather than an EventCallback, so invoking it does not by itself re-render the
    /// parent.
    /// </summary>
    [Parameter] public Action<string> ValueChanged { get; set; }

    [Parameter] public EventCallback<ActionVariableMeta> OnInputSelect { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (DataSourceInput != null && DataSourceInput.Count > 0)
        {
            builder.OpenComponent<SfDropDownList<string, ActionVariableMeta>>(0);
            builder.AddAttribute(1, "DataSource", DataSourceInput);
            builder.AddAttribute(2, "Value", Value);
            // Assigning through the property runs the setter above, which raises ValueChanged for
            // the parent.
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
            builder.AddAttribute(4, "ValueExpression", (Expression<Func<string>>)(() => Value));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(listBuilder =>
            {
                listBuilder.OpenComponent<DropDownListFieldSettings>(6);
                // The drop-down value, and so Value, is the item's SourceActionId. No Text field
                // is set, so what the user sees comes from the templates below.
                listBuilder.AddAttribute(7, "Value", "SourceActionId");
                listBuilder.CloseComponent();

                listBuilder.OpenComponent<DropDownListTemplates<ActionVariableMeta>>(8);
                listBuilder.AddAttribute(9, "ValueTemplate", (RenderFragment<ActionVariableMeta>)(context => templateBuilder =>
                {
                    templateBuilder.OpenElement(10, "span");
                    templateBuilder.AddAttribute(11, "style", "display:flex;align-items: center;height: 100%;margin-left:.5rem;");
                    // Shows SourceAction followed by Name in brackets; for example, SourceAction
                    // "Load" with Name "id" renders as "Load (id)".
                    templateBuilder.AddContent(12, context.SourceAction);
                    templateBuilder.AddContent(13, " (");
                    templateBuilder.AddContent(14, context.Name);
                    templateBuilder.AddContent(15, ")");
                    templateBuilder.CloseElement();
                }));
                listBuilder.AddAttribute(16, "ItemTemplate", (RenderFragment<ActionVariableMeta>)(context => templateBuilder =>
                {
                    templateBuilder.OpenElement(17, "div");
                    templateBuilder.AddAttribute(18, "class", "d-flex");
                    templateBuilder.AddContent(19, context.SourceAction);
                    templateBuilder.AddContent(20, " (");
                    templateBuilder.AddContent(21, context.Name);
                    templateBuilder.AddContent(22, ")");
                    templateBuilder.CloseElement();
                }));
                listBuilder.CloseComponent();

                listBuilder.OpenComponent<DropDownListEvents<string, ActionVariableMeta>>(23);
                listBuilder.AddAttribute(24, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ActionVariableMeta>>(this, InputSelect));
                listBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.AddMarkupContent(25, "<div><strong>There is no Data to select </strong></div>");
        }
    }

    /// <summary>
    /// Passes the chosen item's metadata to the parent on selection, separately from the Value and
    /// ValueChanged path.
    /// </summary>
    private async void InputSelect(SelectEventArgs<ActionVariableMeta> args)
    {
        var meta = args.ItemData;
        await OnInputSelect.InvokeAsync(meta);

    }
}
