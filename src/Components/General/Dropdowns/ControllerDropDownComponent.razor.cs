/*
 * Lets the user pick a controller by name, with the chosen name bound two-way through Value and
 * ValueChanged. When parameters are set and no list was passed in, the controllers are loaded from
 * the controller service for the current Solution. If no value is set and exactly one controller
 * exists, that controller is selected automatically, showDropdown is cleared, and its business
 * entity name is reported. The offered items leave out names in ExcludedControllers, except the
 * current value. Change and select events pass the entity name, the entity and the icon to the
 * parent through callbacks.
 */
using Microsoft.AspNetCore.Components;
using Silver.Services.EditorServices;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Syncfusion.Blazor.DropDowns;

namespace Silver.Blazor.Editor.Components.General.Dropdowns;

public partial class ControllerDropDownComponent : SilverSolutionComponentBase
{
    [Parameter] public string PlaceHolder { get; set; }
    [Parameter] public List<string> ExcludedControllers { get; set; }
    [Parameter] public bool ComboBoxMode { get; set; }

    private string? value;
    [Parameter]
    public string? Value { get => value;
        set
        {
            // Callbacks fire only for a non-null value that differs from the stored one. The field
            // is still assigned either way, so setting null clears it without notifying the
            // parent.
            if (value is not null && this.value != value)
            {
                ValueChanged.InvokeAsync(value);
                OnControllerSelect.InvokeAsync(value);
            }
            this.value = value;
            StateHasChanged();
        }
    }

    [Parameter] public List<BusinessControllerEditModel> ControllerList { get; set; }

    [Parameter] public EventCallback<string?> ValueChanged { get; set; }
    [Parameter] public EventCallback<string> SbeName { get; set; }
    [Parameter] public EventCallback<BusinessEntityEditModel?> OnBusinessEntitySelect { get; set; }
    [Parameter] public EventCallback<string> OnControllerSelect { get; set; }
    [Parameter] public Action<string?> ControllerIcon { get; set; }

    [Inject] private ISilverControllerEditService controllerService { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public bool ShowClearButton { get; set; } = true;
    [Parameter] public bool AllowFiltering { get; set; } = true;

    private bool showDropdown = true;

    protected override void OnParametersSet()
    {
        if (ControllerList == null)
        {
            ControllerList = controllerService.GetControllersList(Solution);
        }
        StateHasChanged();
        // A list holding only "A" with no value sets Value to "A", which in turn fires
        // ValueChanged and OnControllerSelect through the setter.
        if (string.IsNullOrEmpty(Value) && ControllerList != null && ControllerList.Count == 1)
        {
            showDropdown = false;
            var controller = ControllerList.First();
            Value = controller.Name;
            SbeName.InvokeAsync(controller.SilverBusinessEntity.BusinessEntityName);
        }
    }

    private List<BusinessControllerEditModel> GetAvailableControllers()
    {
        var result = new List<BusinessControllerEditModel>();
        foreach(var controller in ControllerList)
        {
            if (ControllerIsAvailable(controller))
            {
                result.Add(controller);
            }
        }
        return result;
    }
    
    private async Task ValueUpdated(ChangeEventArgs<string?, BusinessControllerEditModel> args)
    {
        if (!string.IsNullOrEmpty(args.Value))
        {
            // Looks the controller up by name; if names repeat, the first match wins.
            var controller = ControllerList.FirstOrDefault(x => x.Name == args.Value);
            SbeName.InvokeAsync(controller.SilverBusinessEntity.BusinessEntityName);
            OnBusinessEntitySelect.InvokeAsync(controller.SilverBusinessEntity.BusinessEntity);
        }
    }

    public void ValueSelect(SelectEventArgs<BusinessControllerEditModel> args)
    {
        if (args.ItemData != null)
        {
            // Reports the controller's icon, or an empty string when it has no icon or isn't found
            // in the list.
            var selectedController = ControllerList.FirstOrDefault(x => x == args.ItemData);
            if(selectedController != null && !string.IsNullOrEmpty(selectedController.Icon))
            {
                ControllerIcon?.Invoke(selectedController.Icon);
            } else ControllerIcon?.Invoke(string.Empty);
        }
    }

    private bool ControllerIsAvailable(BusinessControllerEditModel controller)
    {
        // The current value stays available even when it is excluded. With value "B" and excluded
        // ["B"], "B" still returns true, so the selected item can still be shown.
        if(controller.Name == value)
        {
            return true;
        } else if (ExcludedControllers != null && ExcludedControllers.Count > 0 && ExcludedControllers.Contains(controller.Name))
        {
            return false;
        }
        return true;
    }
}
