using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Services;
using Silver.Models.ViewModels;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using System.Linq.Expressions;

namespace Silver.Blazor.Editor.Components.General.Dropdowns
{
    /// <summary>
    /// Module Name:         DomainDropDownComponent
    /// Module Path:        Blazor.Editor/Components/General/Dropdowns/DomainDropDownComponent.razor.cs
    /// Date Created:       2025-01-21
    /// Description:        Dropdown of the domains available in the solution
    /// Dependencies:       IDomainService
    /// Use:                1. Just call the component
    ///                    2. Bind Value to receive the selected domain
    /// History:            V4.0.8.0 Initial creation
    /// </summary>
    public class DomainDropDownComponent : SilverSolutionComponentBase
    {
        ///////////////////////////////////////////////////////////
        //// Property(ies)
        //// (member property) {name}

        private string value;
        [Parameter] public string Value
        {
            get => value;
            set
            {
                // Only null is ignored, so an empty string is still sent to ValueChanged.
                if (value != null && this.value != value)
                    ValueChanged.InvokeAsync(value);

                this.value = value;
            }
        }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public EventCallback<string> OnValueSelect { get; set; }

        [Parameter] public string CssString { get; set; }

        [Parameter] public bool IsNewBaseEntity { get; set; } = false;



        [Inject] IDomainService DomainService { get; set; }
        [Inject] private IEditorService eService { get; set; }

        /// <summary>
        /// Computed on each access, so every use below calls the domain service again.
        /// </summary>
        private IEnumerable<SilverComboBoxModel> availableDomains => DomainService.GetAvailableDomains(Solution);

        /// <summary>
        /// Renders the domain dropdown.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDropDownList<string, SilverComboBoxModel>>(0);
            builder.AddComponentParameter(1, "DataSource", availableDomains);
            builder.AddComponentParameter(2, "CssClass", CssString);
            builder.AddComponentParameter(3, "Value", Value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
            builder.AddComponentParameter(5, "ValueExpression", (Expression<Func<string>>)(() => Value));
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<DropDownListFieldSettings>(7);
                // The bound value is always the Value field. New base entities show that value as
                // their text, and others show Text.
                childBuilder.AddComponentParameter(8, "Value", "Value");
                childBuilder.AddComponentParameter(9, "Text", IsNewBaseEntity ? "Value" : "Text");
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs on every parameter set, but the setter raises ValueChanged only when the value
        /// actually changes.
        /// </summary>
        protected override void OnParametersSet()
        {
            // if there is only one Domain available just select it, no need to waste the end users time
            if (availableDomains != null && availableDomains.Count() == 1)
            {
                SilverComboBoxModel first = availableDomains.First();
                if (first.Value != null)
                {
                    // A domain whose Value is null is never auto-selected.
                    Value = first.Value.ToString();
                }
            }
        }
    }
}
