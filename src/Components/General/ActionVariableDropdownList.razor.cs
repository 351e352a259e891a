/*
 * Shows a Syncfusion dropdown of an action's variables and reports the user's pick to the parent.
 * The list is either passed in through DataSource or, when that is null, built from Action in
 * GetIncomingSource according to the source flags. OnParametersSet fills the list and picks the
 * only item when there is exactly one. A pick reaches the parent in two ways. The dropdown's
 * two-way binding writes Value, whose setter raises ValueChanged. Its OnValueSelect event runs
 * InputUpdated, which raises SelectedValueId and then OnInputSelect.
 */
using Silver.Application.Components;

#nullable disable

namespace Silver.Blazor.Editor.Components.General
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Silver.Models.Actions;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Syncfusion.Blazor.DropDowns;
    using System.Linq;
    /// <summary>
    /// Code behind for ActionVariableDropdownList component 
    /// </summary>
    public class ActionVariableDropdownList : SilverSolutionComponentBase
    {
        /// <summary>
        /// The dropdown width 
        /// </summary>
        [Parameter]
        public string Width { get; set; } = "550px";


        /// <summary>
        /// The incoming action
        /// </summary>
        [Parameter]
        public IAction Action { get; set; }

        /// <summary>
        /// Indicates whether the target is a data source
        /// </summary>
        [Parameter]
        public bool IsDataSource { get; set; }

        /// <summary>
        /// Indicates whether this is is collection type
        /// </summary>
        [Parameter]
        public bool IsCollectionSource { get; set; }

        /// <summary>
        /// Indicates whether to show the file collection
        /// </summary>
        [Parameter]
        public bool IncludeFileCollection { get; set; }

        /// <summary>
        /// Indicates whether to include text files
        /// </summary>
        [Parameter]
        public bool IncludeTextFiles { get; set; }

        /// <summary>
        /// Indicates the dropdown data <see cref="List{T}"/> of <see cref="ActionVariableMeta"/>
        /// </summary>
        [Parameter]
        public List<ActionVariableMeta> DataSource { get; set; }

        /// <summary>
        /// Event callback for selection of variable
        /// </summary>
        [Parameter]
        public EventCallback<ActionVariableMeta> OnInputSelect { get; set; }

        /// <summary>
        /// Field to indicate the placeholder message
        /// </summary>
        [Parameter]
        public string PlaceHolder { get; set; } = "";

        /// <summary>
        /// Field to indicate whether the dropdown is enabled
        /// </summary>
        [Parameter]
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Backing store for Value, holding the ID of the selected ActionVariableMeta.
        /// </summary>
        private string value;
        /// <summary>
        /// Id of The selected variable
        /// </summary>
        [Parameter]

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // ValueChanged fires only for a non-empty value that differs from the stored one,
                // and it fires before the new value is stored. For example, "a" to "b" raises
                // ValueChanged with "b", while "b" to "" or "b" to null is stored without any
                // notification. The InvokeAsync task is not awaited, so the setter returns at
                // once.
                if (!string.IsNullOrEmpty(value) && this.value != value)
                {
                    ValueChanged.InvokeAsync(value);
                }
                this.value = value;
            } }
            
        /// <summary>
        /// Event callback for input change
        /// </summary>
        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        /// <summary>
        /// Event callback for selected value change
        /// </summary>
        [Parameter]
        public EventCallback<string> SelectedValueId { get; set; }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Without an Action nothing is rendered, not even the empty-list message, even if
            // DataSource was supplied.
            if (this.Action == null)
            {
                return;
            }

            // An empty or null list shows the text message instead of an empty dropdown.
            if (this.DataSource != null && this.DataSource.Count > 0)
            {
                builder.OpenComponent<SfDropDownList<string, ActionVariableMeta>>(0);
                builder.AddComponentParameter(1, "Enabled", this.Enabled);
                builder.AddComponentParameter(2, "Placeholder", this.PlaceHolder);
                builder.AddComponentParameter(3, "Width", this.Width);
                builder.AddComponentParameter(4, "DataSource", this.DataSource);
                builder.AddComponentParameter(5, "CssClass", "action-meta-selector");
                builder.AddComponentParameter(6, "Value", this.Value);
                // Value, ValueChanged and ValueExpression together form the usual two-way binding.
                // A selection in the dropdown is routed back through this component's Value setter
                // and so raises ValueChanged.
                builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, selected => this.Value = selected));
                builder.AddComponentParameter(8, "ValueExpression", (Expression<Func<string>>)(() => this.Value));
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.OpenComponent<DropDownListFieldSettings>(10);
                    // Maps the dropdown's value field to the ID property of ActionVariableMeta, so
                    // the string bound to Value is always an item's ID.
                    childBuilder.AddComponentParameter(11, "Value", "ID");
                    childBuilder.CloseComponent();

                    childBuilder.OpenComponent<DropDownListTemplates<ActionVariableMeta>>(13);
                    // The closed dropdown shows only the selected item's Name in bold, while the
                    // open list uses the richer item template below.
                    childBuilder.AddAttribute(14, "ValueTemplate", (RenderFragment<ActionVariableMeta>)(context => valueBuilder =>
                    {
                        valueBuilder.OpenElement(15, "span");
                        valueBuilder.AddAttribute(16, "style", "display:flex;align-items: center;height: 100%;margin-left:.5rem;");
                        valueBuilder.OpenElement(17, "strong");
                        valueBuilder.AddContent(18, context.Name);
                        valueBuilder.CloseElement();
                        valueBuilder.CloseElement();
                    }));
                    childBuilder.AddAttribute(19, "ItemTemplate", (RenderFragment<ActionVariableMeta>)(context => itemBuilder =>
                    {
                        itemBuilder.OpenComponent<ActionVariableDropdownItemInformationComponent>(20);
                        itemBuilder.AddComponentParameter(21, "ActionMeta", context);
                        itemBuilder.CloseComponent();
                    }));
                    childBuilder.CloseComponent();

                    childBuilder.OpenComponent<DropDownListEvents<string, ActionVariableMeta>>(23);
                    // OnValueSelect hands the whole selected ActionVariableMeta to InputUpdated,
                    // not just its ID.
                    childBuilder.AddComponentParameter(24, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ActionVariableMeta>>(this, this.InputUpdated));
                    childBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.AddMarkupContent(25, "<div><strong>There is no Data to select </strong></div>");
            }
        }

        
        /// <inheritdoc/>
        protected override void OnParametersSet()
        {
            // The list is derived from Action only while DataSource is null. Once assigned here it
            // stays set across later parameter sets that don't supply DataSource, so changing the
            // flags afterwards does not rebuild it.
            if (this.DataSource == null)
            {
                this.GetIncomingSource();
            }

            // With a single candidate and nothing selected yet, that item is chosen automatically.
            // The Value setter then raises ValueChanged, and OnInputSelect receives the item as if
            // the user had picked it.
            if (this.DataSource?.Count == 1 && string.IsNullOrEmpty(this.Value))
            {
                this.Value = this.DataSource.FirstOrDefault().ID;
                this.OnInputSelect.InvokeAsync(this.DataSource.First());
            }
        }

        /// <summary>
        /// Gets the dropdown data source.
        /// </summary>
        /// <returns><see cref="List{T}"/> of <see cref="ActionVariableMeta"/></returns>
        private List<ActionVariableMeta> GetIncomingSource()
        {
            // IsCollectionSource wins over IsDataSource when both are true. With neither set,
            // DataSource stays null and the render shows the no-data message.
            if (this.IsCollectionSource)
            {
                this.DataSource = this.Action.GetCollectionVariables();
            }
            else if (this.IsDataSource)
            {
                this.DataSource = this.Action.GetDataVariables();

                // File variables are appended to the list returned by GetDataVariables. A variable
                // matching both this filter and the text-file filter below is added once per
                // filter.
                if (this.IncludeFileCollection)
                { 
                    var fileVariables = this.Action.GetActionVariables(x => x.Variable == "FileCollection");
                    if (fileVariables?.Count > 0)
                    {
                        this.DataSource.AddRange(fileVariables);
                    }
                }
                if (this.IncludeTextFiles)
                {
                    // Text files here are variables whose FileType is exactly "json", "xml" or
                    // "html"; the comparison is case-sensitive.
                    var fileVariables = this.Action.GetActionVariables(x => x.FileType is "json" or "xml" or "html");
                    if (fileVariables?.Count > 0)
                    {
                        this.DataSource.AddRange(fileVariables);
                    }
                }
            }

            // The caller ignores this return value and relies on the DataSource assignment made
            // above.
            return this.DataSource;
        }


        /// <summary>
        /// SelectedValueId is awaited before OnInputSelect, so a parent handling both sees the ID
        /// first and then the full item.
        /// </summary>
        private async Task InputUpdated(SelectEventArgs<ActionVariableMeta> args)
        {
            var acMeta = args.ItemData;
            await this.SelectedValueId.InvokeAsync(acMeta.ID);
            await this.OnInputSelect.InvokeAsync(acMeta);
        }


    }
}
