/*
 * Renders a filterable dropdown of the logged-in user's security property names and keeps its
 * selection in line with that list. On each parameter set the list is loaded from the user session
 * if it is still empty, and a value that is not in the list is replaced with the first entry. The
 * Value setter notifies the ValueChanged action and recomputes the CSS class. That class gets an
 * error marker when the cascaded edit context has validation messages and nothing is selected. A
 * pick in the dropdown also raises ValueHasChanged with the selected item's value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.BusinessEntities;
using Silver.Models;
using Silver.Models.EditModel;
using Silver.Models.ViewModels;
using Silver.Services;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.General;

public class SecurityPropertiesDropdown : SilverSolutionComponentBase
{
    [Parameter]
    public EventCallback<string> ValueHasChanged { get; set; }
    [Parameter]
    public List<string> ExcludedProperties { get; set; }
    [Parameter]
    public string CssClass { get; set; }
    [Parameter]
    public bool OnlySearchableFields { get; set; }

    /// <summary>
    /// Stays null until a logged-in user is found, so the load is retried on every parameter set
    /// until then; once filled it is not reloaded.
    /// </summary>
    private List<SilverComboBoxModel> source = null;
    private string cssString;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDropDownList<string, SilverComboBoxModel>>(0);
        builder.AddAttribute(1, "CssClass", cssString);
        builder.AddAttribute(2, "Enabled", Enabled);
        builder.AddAttribute(3, "AllowFiltering", true);
        builder.AddAttribute(4, "FilterType", FilterType.Contains);
        builder.AddAttribute(5, "DataSource", source);
        builder.AddAttribute(6, "Value", Value);
        // Two-way binding: a pick in the dropdown goes through the Value setter, which notifies
        // ValueChanged and refreshes the error CSS.
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
        builder.AddAttribute(8, "ValueExpression", (Expression<Func<string>>)(() => Value));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DropDownListEvents<string, SilverComboBoxModel>>(10);
            // A separate change event forwards the chosen item's value to ValueHasChanged,
            // independent of the Value setter path.
            content.AddAttribute(11, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, SilverComboBoxModel>>(this, ValueUpdated));
            content.CloseComponent();
            content.AddMarkupContent(12, "\n    ");
            content.OpenComponent<DropDownListFieldSettings>(13);
            // Each SilverComboBoxModel is built with the property name for both text and value, so
            // what is shown equals what is bound.
            content.AddAttribute(14, "Text", "Text");
            content.AddAttribute(15, "Value", "Value");
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        if (source == null)
        {
            SilverUserSession user = userService.GetLoggedInUser();
            if (user !=null)
            {
                BusinessEntityProperties properties = user.GetSecurityProperties();
                source = properties.Select(p => new SilverComboBoxModel(p.MappingPropertyName, p.MappingPropertyName)).ToList();
            }
        }
        
        // The match ignores case: with source ["Region","Dept"], a Value of "region" is kept,
        // while "Zone" becomes "Region". Empty values and empty or unloaded lists are left
        // unchanged.
        if(!string.IsNullOrEmpty(Value) && source?.Count > 0 && !source.Any(x => x.Value?.ToString().ToLower() == Value.ToLower()))
        {
            Value = source.First().Value.ToString();
        }
        base.StateHasChanged();
    }

    private bool propertyIsAvailable(Silver.Models.EditModel.Property property)
    {
        // When only searchable fields are wanted, a null or "false" SearchField rejects the
        // property; otherwise a property whose base entity name is in ExcludedProperties is
        // rejected.
        if (OnlySearchableFields && (property.Search.SearchField == null || property.Search.SearchField == "false"))
        {
            return false;
        }
        else if (ExcludedProperties != null && ExcludedProperties.Count > 0 && ExcludedProperties.Contains(property.BaseEntityPropertyName))
        {
            return false;
        }
        return true;
    }

    private string? value;

    [Parameter]
    public string Value
    {
        get { return value; }
        set
        {
            // Only a non-empty value that differs from the stored one raises ValueChanged;
            // clearing the value stores it without notifying.
            if (!string.IsNullOrEmpty(value) && this.value != value)
            {
                ValueChanged?.Invoke(value);
            }
            this.value = value;
            UpdateUIOnValidation();
        }
    }

    [Parameter]
    public Action<string> ValueChanged { get; set; }

    private async Task ValueUpdated(ChangeEventArgs<string, SilverComboBoxModel> args)
    {
        if (args.Value != null)
        {
            await ValueHasChanged.InvokeAsync(args.ItemData.Value.ToString());
        }
    }

    [CascadingParameter(Name = "EditContext")]
    public EditContext EditContext { get; set; }
    private void UpdateUIOnValidation()
    {
        var messages = EditContext?.GetValidationMessages();
        // The error class is added only when messages exist and no value is chosen, e.g. CssClass
        // "w-100" becomes "w-100 e-error".
        if (EditContext != null && messages.Any() && string.IsNullOrEmpty(Value))
        {
            cssString = CssClass + " e-error";
        }
        else
        {
            cssString = CssClass;
        }
    }

    [Inject]
    IUserService userService { get; set; }
    [Parameter]
    public bool Enabled { get; set; } = true;
}
