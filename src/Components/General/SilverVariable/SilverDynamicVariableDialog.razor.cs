/*
 * Shows a dialog whose inner input appears only after a short delay. On save it reads that input's
 * value, closes the dialog and passes the value to OnSave.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.General.SilverVariable
{
    public partial class SilverDynamicVariableDialog : SilverSolutionComponentBase
    {
        [Parameter]
        public string Value { get; set; }
        [Parameter]
        public EventCallback<string> OnSave { get; set; }

        private bool showItem;
        private bool showDialog;
        private SilverDynamicVariableInput? sdvInput;
        private Syncfusion.Blazor.Popups.SfDialog dialogObj;

        async Task Saved()
        {
            // The value is read first, then the dialog is closed, then OnSave is called, so the
            // handler runs after both flags are false.
            var val = await sdvInput.GetValueAsync();
            await CloseDialog();
            await OnSave.InvokeAsync(val);
        }

        async Task CloseDialog()
        {
            showDialog = false;
            showItem = false;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs after any render where the dialog is open but its content is not yet shown.
            // After 500 ms it sets showItem and asks for one more render, in which the condition
            // is false, so it does not repeat.
            if (showDialog && !showItem)
            {
                await Task.Delay(500);
                showItem = true;
                await InvokeAsync(() => StateHasChanged());
            }
        }
    }
}
