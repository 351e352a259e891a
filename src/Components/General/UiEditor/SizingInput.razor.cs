/*
 * Edits a Sizing value. On each parameter update it picks the list of unit types for the current
 * mode, may narrow that list, and sets a flag when a grid size uses a keyword type. Choosing a
 * type updates the same flag and raises OnSizingChange with the same Sizing object.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Silver.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Blazor.Inputs;
using Silver.Models.Template;

namespace Silver.Blazor.Editor.Components.General.UiEditor
{
    public partial class SizingInput : SilverSolutionComponentBase
    {
        /// <summary>
        /// True when grid sizing holds "auto", "max-content" or "min-content" at parameter set, or
        /// when the picked item is grouped as "AutoValue"; false otherwise.
        /// </summary>
        private bool isGroupByAuto = false;

        [Parameter]
        public bool Disable { get; set; }

        [Parameter]
        public bool Vertical { get; set; } 

        [Parameter]
        public Sizing Sizing { get; set; }

        [Parameter]
        public bool IsGridSizing { get; set; }

        [Parameter]
        public EventCallback<Sizing> OnSizingChange { get; set; }

        [Parameter]
        public EventCallback<Sizing> SizingChanged { get; set; }

        [Parameter]
        public string CssClass { get; set; } = "size-sm m-1";

        [Parameter]
        public string  SizeValueFieldWidth { get; set; } = "40px";

        [Parameter]
        public string SizeTypeFieldWidth { get; set; } = "40px";

        [Parameter]
        public bool IsSizingRestricted { get; set; } = false;

        List<SilverComboBoxModel> sizeTypeSource = new List<SilverComboBoxModel>();

        [Parameter]
        public string JustifyContent { get; set; } = "justify-content-center";

        protected override void OnParametersSet()
        {
            List<SilverComboBoxModel> sizeTypes = new List<SilverComboBoxModel>();
            // AbsoluteSizing comes first: if both it and IsGridSizing are true, the absolute list
            // is used.
            if (AbsoluteSizing)
            {
                sizeTypes = Sizing.GetAbsoluteSizingTypes;
            }
            else if (IsGridSizing)
            {
                sizeTypes = Sizing.GetGridSizeTypes;
            }
            else 
            {
                sizeTypes = Sizing.GetSizeTypes;
            }

            if (IsSizingRestricted)

            {
                // Keeps only the "px" and "%" entries of the chosen list; for example, entries px,
                // % and auto leave px and %.
                sizeTypeSource = sizeTypes.Where(s => s.StringValue == "px" || s.StringValue == "%").ToList();

            }
            else
            {
                sizeTypeSource = sizeTypes;
            }

            // Worked out again on every parameter set, so the flag follows Type when the parent
            // passes new values; outside grid mode it is always false.
            if (IsGridSizing && (Sizing.Type == "auto" || Sizing.Type == "max-content" || Sizing.Type == "min-content"))
            {
                isGroupByAuto = true;
            }
            else
            {
                isGroupByAuto = false;
            }

        }

        /// <summary>
        /// Only the horizontal layout gets "mr-1" before the caller's classes. Vertical gets a
        /// leading space instead, so "size-sm m-1" becomes " size-sm m-1".
        /// </summary>
        private string GetNumericStyle()
        {
            if (Vertical)
            {
                return " " + CssClass;
            }
            return "mr-1 " + CssClass;
        }
        [Parameter]
        public bool AbsoluteSizing { get; set; }

        void SizingValueChanged(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, SilverComboBoxModel> args)
        {
            // Tests the picked item's GroupBy, not the Type string that OnParametersSet checks.
            if(IsGridSizing && args.ItemData.GroupBy == "AutoValue")
            {
                isGroupByAuto = true;
            }
            else
            {
                isGroupByAuto = false;
            }
           
            // Passes the Sizing instance itself and is not awaited, so the handler may still be
            // running when this method returns.
            OnSizingChange.InvokeAsync(Sizing);
        }
    }
}
