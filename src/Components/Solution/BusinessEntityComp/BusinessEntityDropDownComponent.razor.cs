/*
 * Shows a dropdown of the current solution's business entities and keeps it in step with a string
 * Value holding an entity name. Each parameter set reloads the list and reports the matching
 * entity through OnEditModelSelect, while the Value setter reports changes through ValueChanged
 * and the same callback. Items in DisableItemList are shown disabled and cannot be selected, and
 * the CSS switches to an error class while the form has validation messages and Value is empty.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Silver.Models.EditModel.BusinessEntity;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Forms;
using Silver.Models.EditModel;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;

public partial class BusinessEntityDropDownComponent : SilverSolutionComponentBase
{
    
    [Inject] private IBusinessEntityEditService editService { get; set; }

    [Parameter] public string Width { get; set; } = "100%";

    [Parameter] public bool Enabled { get; set; } = true;

    public List<BusinessEntityEditModel> BeList { get; set; }
    [Parameter] public string CssString { get; set; }

    protected override void OnParametersSet()
    {
        // Entities without a name are dropped, because Value finds its entity by Name.
        BeList = editService.GetList(Solution)
            .Where(x => !string.IsNullOrEmpty(x.Name))
            .ToList();

        if (Value != null && Value.Length > 0)
        {
            // This only re-resolves when the selection is missing or stale, so an unchanged Value
            // does not fire OnEditModelSelect on every render. A name that matches nothing leaves
            // SelectedBusinessEntity null and fires nothing.
            if (SelectedBusinessEntity == null || SelectedBusinessEntity.Name != Value)
            {
                SelectedBusinessEntity = BeList.FirstOrDefault(x => x.Name == Value);

                if(SelectedBusinessEntity!=null)
                    OnEditModelSelect.InvokeAsync(SelectedBusinessEntity);
            }
        }

        // This seeds the class once, and from then on UpdateUIOnValidation sets it whenever Value
        // is assigned.
        if (string.IsNullOrEmpty(cssClass))
        {
            cssClass = CssString;
        }
    }

    public BusinessEntityEditModel SelectedBusinessEntity { get; set; }
    [Parameter] public string PlaceHolder { get; set; }

    private string cssClass;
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
            if (value != null && this.value != value)
            {
                ValueChanged.InvokeAsync(value);

                // BeList is still null on the first parameter set, because the Value setter runs
                // before OnParametersSet loads it. When no entity has the name, the callback fires
                // with null.
                if (BeList != null)
                {
                    var selectedBusinessEntity =
                        BeList.FirstOrDefault(x => x.Name == value);
                    OnEditModelSelect.InvokeAsync(selectedBusinessEntity);
                }
            }
            
                this.value = value;
                UpdateUIOnValidation();
        }
    }
    [Parameter] public EventCallback<string> ValueChanged { get; set; }
    [Parameter] public EventCallback<BusinessEntityEditModel> OnEditModelSelect { get; set; }

    [CascadingParameter(Name = "EditContext")]
    public EditContext EditContext { get; set; }


    private void UpdateUIOnValidation()
    {
        // Any validation message in the form counts, not just one for this field, and the error
        // class replaces CssString rather than adding to it.
        if (EditContext != null && EditContext.GetValidationMessages().Any() && string.IsNullOrEmpty(Value))
        {
            cssClass = "e-error";
        }
        else
        {
            cssClass = CssString;
        }
    }

    [Parameter]
    public List<BusinessEntityEditModel> DisableItemList { get; set; }

    private bool IsItemDisable(BusinessEntityEditModel item)
    {
        if (DisableItemList != null && DisableItemList.Count > 0)
        {
            if(DisableItemList.Any(x=>x == item))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// This cancels the dropdown's select event for any item in DisableItemList, using the same
    /// test as IsItemDisable.
    /// </summary>
    private void SelectBusinessEntity(SelectEventArgs<BusinessEntityEditModel> args)
    {
        if (DisableItemList != null && DisableItemList.Count > 0)
        {
            if (DisableItemList.Any(x => x == args.ItemData))
            {
                args.Cancel = true;
            }
        }
    }
}
