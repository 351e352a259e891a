/*
 * Knob control whose decimal Value is two-way bound to its parent. A GUID ID made at
 * initialization is handed to the injected JS handler after the first render; text from input
 * events is parsed and passed to the decimal handler, which raises both callbacks only when the
 * value differs.
 */
using System;
using Microsoft.AspNetCore.Components;
using Silver.Blazor.ExtendedServices;

namespace Silver.Blazor.Editor.Components.General
{
    public partial class KnobComponent : SilverSolutionComponentBase
    {
        public bool ShowInput { get; set; }

        protected override void OnInitialized()
        {
            this.ID = Guid.NewGuid().ToString();
        }

        public string ID { get; set; }
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Runs once, after the element carrying this ID is in the DOM, so the watcher is
                // registered only once.
                this.silverJsHandler.WatchKnobRolling(ID);
            }
        }

        [Parameter]
        public decimal Value { get; set; }

        [Parameter]
        public EventCallback<decimal> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<decimal> OnValueChange { get; set; }

        private async Task HandleValueChange(decimal newVal)
        {
            if (Value != newVal)
            {
                Value = newVal;
                await ValueChanged.InvokeAsync(newVal);
                await OnValueChange.InvokeAsync(newVal);
            }
        }

        private async Task HandleValueChange(ChangeEventArgs v)
        {
            // Text that does not parse as a decimal is ignored, leaving Value unchanged.
            if (decimal.TryParse(Convert.ToString(v.Value), out decimal newVal))
            {
                await HandleValueChange(newVal);
            }
        }

        [Inject]
        private ISilverJsHandler silverJsHandler { get; set; }
    }
}
