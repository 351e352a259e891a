/*
 * Shows a picker for the cards that belong to one business entity and two-way binds the chosen
 * card's ControlId as a string `Value`. Before each render, OnParametersSet reloads the solution
 * configuration, filters the cards by entity name, syncs `SelectedCard`, and in required mode
 * picks a default. The `Value` setter is the one point where a change is handled: it raises
 * ValueChanged and OnEditModelSelect and recomputes the error CSS. Which element is drawn depends
 * on `Required` and on whether any cards exist.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Models.Template;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;

namespace Silver.Blazor.Editor.Components.Solution.Cards.Utils;

public partial class CardDropDownComponent : SilverSolutionComponentBase
{
    /// <summary>
    /// Fetched again from solutionService on every parameter set, and used for both the entity
    /// filter and every `SelectedCard` lookup.
    /// </summary>
    public SolutionConfigurations SolutionConfiguration { get; set; }

    /// <summary>
    /// Null until the first OnParametersSet, and after that it holds only cards whose
    /// BusinessEntity equals BusinessEntityName.
    /// </summary>
    public List<BeCard>? BusinessEntityCards { get; set; }

    [Inject]
    private ISolutionService solutionService { get; set; }

    [Inject]
    private NavigationManager navManager { get; set; }

    [Parameter]
    public string CssString { get; set; }

    [Inject]
    private ICardEditorService cardEs { get; set; }

    [Inject]
    private IBusinessEntityEditService editService { get; set; }

    [Parameter]
    public string BusinessEntityName { get; set; }

    [Parameter]
    public bool Required { get; set; }

    [Parameter]
    public bool IsClearVisible { get; set; } = true;

    public bool Enabled { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex");
        // An optional picker is a combo box, shown even when the card list is empty. A required
        // one is a dropdown list, but only when cards exist. Otherwise a message with a link to
        // the card editor appears.
        if (!Required)
        {
            builder.OpenComponent<SfComboBox<string, BeCard>>(2);
            // This is the private cssString that UpdateUIOnValidation builds, not the raw
            // CssString parameter, so the error class shows on the control.
            builder.AddComponentParameter(3, "CssClass", cssString);
            builder.AddComponentParameter(4, "Enabled", Enabled);
            builder.AddComponentParameter(5, "DataSource", BusinessEntityCards);
            builder.AddComponentParameter(6, "Value", Value);
            // Writing through the `Value` property, not the field, makes a user's pick raise
            // ValueChanged and OnEditModelSelect.
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, selected => Value = selected));
            builder.AddComponentParameter(8, "ValueExpression", (Expression<Func<string>>)(() => Value));
            // Each BeCard's Name is the display text, and its ControlId is the bound string value.
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(fields =>
            {
                fields.OpenComponent<ComboBoxFieldSettings>(10);
                fields.AddComponentParameter(11, "Text", "Name");
                fields.AddComponentParameter(12, "Value", "ControlId");
                fields.CloseComponent();
            }));
            builder.CloseComponent();
            if (IsClearVisible)
            {
                builder.OpenElement(13, "span");
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "class", "btn btn-sm ms-1 btn-primary");
                // Setting null finds no card, so OnEditModelSelect is raised with null once
                // SolutionConfiguration is loaded.
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Value = null));
                builder.AddContent(17, "Clear");
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        else if (BusinessEntityCards != null && BusinessEntityCards.Count > 0)
        {
            builder.OpenComponent<SfDropDownList<string, BeCard>>(18);
            builder.AddComponentParameter(19, "CssClass", cssString);
            builder.AddComponentParameter(20, "Enabled", Enabled);
            builder.AddComponentParameter(21, "DataSource", BusinessEntityCards);
            builder.AddComponentParameter(22, "Value", Value);
            builder.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<string>(this, selected => Value = selected));
            builder.AddComponentParameter(24, "ValueExpression", (Expression<Func<string>>)(() => Value));
            builder.AddComponentParameter(25, "ChildContent", (RenderFragment)(fields =>
            {
                fields.OpenComponent<DropDownListFieldSettings>(26);
                fields.AddComponentParameter(27, "Text", "Name");
                fields.AddComponentParameter(28, "Value", "ControlId");
                fields.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(29, "div");
            builder.AddContent(30, "No card for ");
            builder.AddContent(31, BusinessEntityName);
            builder.AddContent(32, " is found! ");
            builder.OpenElement(33, "button");
            builder.AddAttribute(34, "class", "btn btn-primary");
            // Navigates to the current solution's card list. For example, configuration ID 7 goes
            // to "/Editor/7/Cards".
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => navManager.NavigateTo("/Editor/" + Solution.Configuration.ID + "/Cards", false, false)));
            builder.AddContent(36, "Create one");
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    protected override void OnParametersSet()
    {
        SolutionConfiguration = solutionService.GetSolutionConfigurations(Solution);
        UpdateUIOnValidation();
        // The filter runs again only when the list is missing or the entity name changed. bsName
        // remembers the name used last time.
        if (BusinessEntityCards == null || bsName != BusinessEntityName)
        {
            // we need to get the cards from the selected BE here
            BusinessEntityCards = SolutionConfiguration.BusinessEntityCards.Where(x => x.BusinessEntity == BusinessEntityName).ToList();
            bsName = BusinessEntityName;
        }
        if (Value != null && Value.Length > 0)
        {
            // ControlIds are compared as strings. The callback fires only when the selection
            // actually differs, so repeated parameter sets don't notify again.
            if (SelectedCard == null || SelectedCard.ControlId.ToString() != value)
            {
                // Searches all of the solution's cards, not only the filtered list, so a value
                // from another entity can still resolve.
                SelectedCard = SolutionConfiguration.BusinessEntityCards.FirstOrDefault(x => x.ControlId.ToString() == value);
                if (SelectedCard != null)
                {
                    OnEditModelSelect.InvokeAsync(SelectedCard);
                }
            }
        }
        // Forces a valid default. If Value is "12" and the filtered ControlIds are "5" and "9",
        // Value becomes "5" through the setter, which raises ValueChanged. If there are no cards,
        // Value stays as it is.
        if (Required && (Value == null || BusinessEntityCards.Any(X => X.ControlId.ToString() == Value) == false))
        {
            var first = BusinessEntityCards.FirstOrDefault();
            if (first != null)
            {
                Value = first.ControlId.ToString();
            }
        }
    }

    public BeCard SelectedCard { get; set; }

    private string bsName;

    [Parameter]
    public string Value
    {
        get => value; set
        {
            // Blazor assigns parameters through this setter too, so values passed in by the parent
            // also raise ValueChanged and OnEditModelSelect when they differ. Both callbacks run
            // before the field is stored.
            if (this.value != value)
            {
                ValueChanged.InvokeAsync(value);
                if (SolutionConfiguration != null)
                {
                    SelectedCard = SolutionConfiguration.BusinessEntityCards.FirstOrDefault(x => x.ControlId.ToString() == value);
                    OnEditModelSelect.InvokeAsync(SelectedCard);
                }
            }
            this.value = value;
            // Runs even when the value is unchanged, so the error class follows the latest
            // validation state.
            UpdateUIOnValidation();
        }
    }

    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    [Parameter]
    public EventCallback<BeCard> OnEditModelSelect { get; set; }

    private string value;
    private string cssString;

    [CascadingParameter(Name = "EditContext")]
    public EditContext? EditContext { get; set; }

    private void UpdateUIOnValidation()
    {
        // The error class is added only when the form has any validation messages and this value
        // is empty. For example, CssString "w-100" becomes "w-100 e-error".
        if (EditContext != null && EditContext.GetValidationMessages().Any() && string.IsNullOrEmpty(Value))
        {
            cssString = CssString + " e-error";
        }
        else
        {
            cssString = CssString;
        }
    }
}
