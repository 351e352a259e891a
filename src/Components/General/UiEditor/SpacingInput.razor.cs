/*
 * Edits a Spacing value. On change it re-renders this component, then passes the same Spacing
 * object to SpacingChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Silver.Models.Template;
using Silver.Models.ViewModels;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.General.UiEditor
{
    public partial class SpacingInput : SilverSolutionComponentBase
    {
        [Parameter]
        public Spacing Spacing { get; set; }

        [Parameter]
        public EventCallback<Spacing> SpacingChanged { get; set; }
        
        async Task OnSpacingChange()
        {
            // The re-render comes before the notification, so this component shows the change
            // before the parent handles it.
            await InvokeAsync(StateHasChanged);
            await SpacingChanged.InvokeAsync(Spacing);
        }

    }
}
