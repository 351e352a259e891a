/*
 * Renders a filterable dropdown of database columns, where each item shows the column name with
 * its data type in parentheses, and binds the selected column name to Value. The dropdown is
 * disabled while the column list is null or empty. Setting Value to a new non-null name raises
 * both ValueChanged and OnValueChange, so either two-way binding or a plain change handler can
 * observe the choice.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Silver.Blazor.Editor.Components.General;

public class TableColumnDropDownList : SilverSolutionComponentBase
{

    [Parameter]
    public List<DbColumnInfo> Columns { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDropDownList<string, DbColumnInfo>>(0);
        builder.AddAttribute(1, "AllowFiltering", true);
        builder.AddAttribute(2, "FilterType", FilterType.Contains);
        builder.AddAttribute(3, "FilterBarPlaceholder", "Search Columns");
        builder.AddAttribute(4, "DataSource", Columns);
        // Disabled when Columns is null or empty, so no pick can be made from a missing list.
        builder.AddAttribute(5, "Enabled", Columns != null && Columns.Count > 0);
        builder.AddAttribute(6, "Value", Value);
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
        builder.AddAttribute(8, "ValueExpression", (Expression<Func<string>>)(() => Value));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DropDownListFieldSettings>(10);
            // Only the value field is mapped, so the bound string is the COLUMN_NAME of the picked
            // DbColumnInfo.
            content.AddAttribute(11, "Value", "COLUMN_NAME");
            content.CloseComponent();
            content.AddMarkupContent(12, "\n    ");
            content.OpenComponent<DropDownListTemplates<DbColumnInfo>>(13);
            // For a column named CustomerId of type int, the item reads "CustomerId (int)".
            content.AddAttribute(14, "ItemTemplate", (RenderFragment<DbColumnInfo>)(column => item =>
            {
                item.OpenElement(15, "div");
                item.AddAttribute(16, "class", "d-flex");
                item.OpenElement(17, "span");
                item.AddContent(18, column.COLUMN_NAME);
                item.CloseElement();
                item.AddContent(19, " (");
                item.AddContent(20, column.DATA_TYPE);
                item.AddMarkupContent(21, ")\n                ");
                item.CloseElement();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private string value;
    [Parameter]
    public string Value
    {
        get { return value; }
        set
        {
            // Both callbacks are started without being awaited; assigning null or the current name
            // raises neither.
            if (value != null && this.value != value)
            {
                ValueChanged.InvokeAsync(value);
                OnValueChange.InvokeAsync(value);
            }
            this.value = value;
        }
    }
    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }
    [Parameter]
    public EventCallback<string> OnValueChange { get; set; }
   
}
