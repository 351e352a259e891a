/*
 * Renders a filterable drop-down of the solution's lookups, bound by lookup name. When IsRequired
 * is true it uses a drop-down list, which accepts only listed names, and otherwise a combo box
 * with a clear button. Lookups are fetched once at initialization, and each parameter update
 * removes the excluded names from that loaded list.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.General;
using Silver.Models.EditModel.Lookup;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Silver.Blazor.Editor.Components.General.Dropdowns
{
    public class LookupDropDownComponent : SilverSolutionComponentBase
    {
        /// <summary>
        /// Holds the selected lookup's Name, because both the Text and Value fields map to Name. A
        /// null assignment is stored but never passed to ValueChanged, and other values notify the
        /// parent only when they differ from the stored one.
        /// </summary>
        [Parameter]
        public string Value
        {
            get => value;
            set
            {
                if (value != null && this.value != value) {
                    ValueChanged?.Invoke(value);
                }
                this.value = value;
            }
        }

        [Parameter]
        public Action<string> ValueChanged { get; set; }

        /// <summary>
        /// Defaults to true, so without this parameter the user must pick an existing lookup.
        /// </summary>
        [Parameter]
        public bool IsRequired { get; set; } = true;

        /// <summary>
        /// Not a [Parameter], so markup cannot set it, and it stays true unless code assigns it.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Names matched exactly against the lookup Name, and each match is removed from the list.
        /// </summary>
        [Parameter]
        public string[]? ExcludedLookup { get; set; }

        private string? value;

        List<LookUpEditModel> lookupList;

        [Inject]
        private ILookupEditService? editService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (IsRequired)
            {
                builder.OpenComponent<SfDropDownList<string, LookUpEditModel>>(0);
                builder.AddComponentParameter(1, "Enabled", Enabled);
                builder.AddComponentParameter(2, "AllowFiltering", true);
                builder.AddComponentParameter(3, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                builder.AddComponentParameter(4, "DataSource", lookupList);
                builder.AddComponentParameter(5, "Value", Value);
                builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => Value = newValue));
                builder.AddComponentParameter(7, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value));
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(fieldsBuilder =>
                {
                    fieldsBuilder.OpenComponent<DropDownListFieldSettings>(9);
                    fieldsBuilder.AddComponentParameter(10, "Text", "Name");
                    fieldsBuilder.AddComponentParameter(11, "Value", "Name");
                    fieldsBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfComboBox<string, LookUpEditModel>>(12);
                builder.AddComponentParameter(13, "Enabled", Enabled);
                builder.AddComponentParameter(14, "ShowClearButton", true);
                builder.AddComponentParameter(15, "AllowFiltering", true);
                builder.AddComponentParameter(16, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                builder.AddComponentParameter(17, "DataSource", lookupList);
                builder.AddComponentParameter(18, "Value", Value);
                builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => Value = newValue));
                builder.AddComponentParameter(20, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value));
                builder.AddAttribute(21, "ChildContent", (RenderFragment)(fieldsBuilder =>
                {
                    fieldsBuilder.OpenComponent<ComboBoxFieldSettings>(22);
                    fieldsBuilder.AddComponentParameter(23, "Text", "Name");
                    fieldsBuilder.AddComponentParameter(24, "Value", "Name");
                    fieldsBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        protected override void OnInitialized()
        {
            // Fetches only once, and later parameter changes reuse the same list instance.
            if (lookupList == null)
            {
                lookupList ??= new List<LookUpEditModel>();
                lookupList = editService.GetLookups(Solution)
                    .ToList();
            }
        }

        /// <summary>
        /// Runs after OnInitialized, so the list is already loaded. Removal changes that list in
        /// place and nothing adds entries back, so a name that has been excluded stays gone even if
        /// ExcludedLookup changes later. On each call, every listed name removes at most one
        /// matching entry.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (ExcludedLookup != null) { 
                foreach(var item in ExcludedLookup)
                {
                    var listItem = lookupList.FirstOrDefault(x => x.Name == item);
                    if (listItem != null)
                    {
                        lookupList.Remove(listItem);
                    }
                }
            }
        }
    }
}
