/*
 * Turns the base entities of one business entity into dropdown options for their properties,
 * grouped by base entity and filtered by searchability and an exclusion list. A string Value names
 * the chosen option. The options are rebuilt on each parameter set, and when nothing is excluded
 * and Value matches no option, Value is reset to the first option. A changed Value is reported
 * through the ValueChanged action, a user's pick goes out through ValueHasChanged with the whole
 * option, and an error class is added while the form has validation messages and Value is empty.
 */
using Blazored.Toast.Services;
using Silver.Services;

using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.ViewModels;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Forms;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;

public partial class BusinessEntityPropertyDropDown : SilverSolutionComponentBase
{
    [Inject]
    private IUserService userService { get; set; }

    SfDropDownList<string,SilverComboBoxModel> comp;
    List<SilverComboBoxModel> source;

    [Parameter]
    public EventCallback<SilverComboBoxModel> ValueHasChanged { get; set; }

    [Parameter]
    public bool IncludeBeName { get; set; } = false;

    [Parameter]
    public BusinessEntityEditModel BusinessEntity { get; set; }

    [Parameter]
    public List<string> ExcludedProperties { get; set; }

    [Parameter]
    public string Width { get; set; } = "100%";

    [Parameter] public bool Enabled { get; set; } = true;

    [Parameter]
    public string CssClass
    { get; set; }

    [Parameter]
    public bool OnlySearchableFields { get; set; }

    private string cssString;
    protected override void OnParametersSet()
    {
        if (BusinessEntity != null)
        {
            if (string.IsNullOrEmpty(cssString))
            {
                cssString = CssClass;
            }

            // The list is rebuilt from scratch on each parameter set, so changes to
            // BusinessEntity, IncludeBeName or the filters show up on the next render.
            source = new List<SilverComboBoxModel>();
            foreach (var bItem in BusinessEntity.BaseEntity)
            {
                foreach (var item in bItem.Property.Where(x => propertyIsAvailable(x)))
                {
                    SilverComboBoxModel soruceItem = new SilverComboBoxModel();

                    if(IncludeBeName)
                    {
                        soruceItem.Text = bItem.Name + ": " + item.BaseEntityPropertyName;
                    }
                    else
                    {
                        soruceItem.Text = item.BaseEntityPropertyName;
                    }
                    
                    // Properties of the Main base entity use the bare property name, and all
                    // others are qualified by their base entity. For example, base entity Address
                    // with property City gives Value Address.City, and Text Address: City when
                    // IncludeBeName is set.
                    if(bItem.Behaviour == "Main")
                    {
                        soruceItem.Value = item.BaseEntityPropertyName;
                    }
                    else
                    {
                        soruceItem.Value = bItem.Name + "." + item.BaseEntityPropertyName;
                    }                    
                    soruceItem.GroupBy = bItem.Name;
                    soruceItem.AdditionalData = new Dictionary<string, object>();
                    soruceItem.AdditionalData.Add("BaseEntityName", bItem.Name);
                    source.Add(soruceItem);
                }
            }

            if (ExcludedProperties == null || ExcludedProperties.Count == 0)
            {
                // The comparison ignores case. An empty Value is left alone, and a non-empty
                // exclusion list skips the reset entirely.
                if (source.Count > 0 && !string.IsNullOrEmpty(Value) && !(source.Any(x => x.Value?.ToString().ToLower() == Value.ToLower())))
                {
                    // This assignment goes through the setter, so ValueChanged reports the
                    // replacement to the parent.
                    Value = source.First().Value.ToString();
                }
            }

            StateHasChanged();
        }
    }

    private bool propertyIsAvailable(Property property)
    {
        // if OnlySearchableFields is true we only propogate the fields that are defined serachable
        if (OnlySearchableFields && (property.Search.SearchField == null || property.Search.SearchField == "false"))
        {
            return false;
        }

        if (ExcludedProperties != null && ExcludedProperties.Count>0 && ExcludedProperties.Contains(property.BaseEntityPropertyName))
        {
            return false;
        }

        return true;        
    }

    private string value;
    [Parameter]
    public string Value
    {
        get
        {
            return value;
        }
        set
        {
            // Setting Value to null or empty is stored but not reported.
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
        // ItemData is the full option, so handlers also receive GroupBy and the BaseEntityName
        // entry in AdditionalData.
        if(args.Value!=null)
        {
            await ValueHasChanged.InvokeAsync(args.ItemData);
        }        
    }

    [CascadingParameter(Name = "EditContext")]
    public EditContext EditContext { get; set; }

    private void UpdateUIOnValidation()
    {
        if (EditContext != null && EditContext.GetValidationMessages().Any() && string.IsNullOrEmpty(Value))
        {
            // Unlike the entity dropdown, this appends the error class to CssClass instead of
            // replacing it.
            cssString = CssClass +" e-error";
        }
        else
        {
            cssString = CssClass;
        }
    }
}
