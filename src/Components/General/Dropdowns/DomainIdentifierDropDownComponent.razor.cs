using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Services;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using System.Linq.Expressions;

namespace Silver.Blazor.Editor.Components.General.Dropdowns
{
    /// <summary>
    /// Module Name:             DomainIdentifierDropDownComponent
    /// Module Path:        Blazor.Editor/Components/General/Dropdowns/DomainIdentifierDropDownComponent.razor.cs
    /// Date Created:       2025-01-21
    /// Description:        Dropdown of the identifiers of a domain
    /// Dependencies:       IDomainService
    /// Use:                1. Set the Domain parameter
    ///                    2. Just call the component
    ///                    3. Bind Value to receive the selected identifier
    /// History:            V4.0.8.0 Initial creation
    /// </summary>
    public class DomainIdentifierDropDownComponent : SilverSolutionComponentBase
    {
        ///////////////////////////////////////////////////////////
        //// Property(ies)
        //// (member property) {name}
        [Parameter] public string Domain { get; set; }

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
        [Parameter] public string CssString { get; set; }

        [Inject] IDomainService domainService { get; set; }
        [Inject] private IEditorService eService { get; set; }


        /// <summary>
        /// Computed on each access from the current Domain, so changing Domain changes the list on
        /// the next render.
        /// </summary>
        private IEnumerable<string> availableDomainIdentifiers => domainService.GetDomainsIdentifiers(Solution, Domain);

        /// <summary>
        /// Renders the domain identifier dropdown.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Items are plain strings, so no field settings are needed.
            builder.OpenComponent<SfDropDownList<string, string>>(0);
            builder.AddComponentParameter(1, "DataSource", availableDomainIdentifiers);
            builder.AddComponentParameter(2, "CssClass", CssString);
            builder.AddComponentParameter(3, "Value", Value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
            builder.AddComponentParameter(5, "ValueExpression", (Expression<Func<string>>)(() => Value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Auto-selects only when Domain is set and exactly one non-empty identifier exists. The
        /// service is queried once per access.
        /// </summary>
        protected override void OnParametersSet()
        {
            // if there is only one dDmain Component available just select it
            if (availableDomainIdentifiers != null && availableDomainIdentifiers.Count() == 1 && Domain != null && !string.IsNullOrEmpty(availableDomainIdentifiers.First()))
                Value = availableDomainIdentifiers.First();
        }
    }
}
