/*
 * Edits a format string: initialization loads the solution's formats from the editor service,
 * Select and Copy work on listed values, and Apply hands Format to the parent through
 * OnValueChange and closes the help dialog.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Silver.Blazor.ExtendedServices;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.General;

public partial class FormatEditor : SilverSolutionComponentBase
{
    [Parameter]
    public EventCallback<string> OnValueChange { get; set; }
    [Parameter]
    public string? DataType { get; set; }
    [Parameter]
    public string? Format { get; set; }
    bool showHelpDialog = false;
    [Inject] IToastService? toastService { get; set; }
    [Inject] Silver.Services.EditorServices.IEditorService? es { get; set; }
    [Inject]
    private ISilverJsHandler? silverJsHandler { get; set; }
    bool showMore = false;
    protected override void OnInitialized()
    {
        AllFormats = es.GetAllFormats(Solution);
    }
    List<string>? AllFormats = null;
    protected override void OnParametersSet()
    {

    }

    private void Apply() 
    {
        OnValueChange.InvokeAsync(Format);
        showHelpDialog = false;
        StateHasChanged();
    }
    private void Select(string value)
    {
        // Only changes the local Format; the parent sees it after Apply raises OnValueChange.
        Format = value;
    }
    private async Task Copy(string value)
    {
        await silverJsHandler.CopyToClipboard(value);
        // The toast follows the awaited clipboard call, so it appears after that call completes.
        toastService.ShowInfo($"{value} is copied to clipboard!");
    }
}
