/*
 * Renders one node of a dependency tree: a checkbox, the type, name and description, an expand
 * toggle, and a warning tooltip for suggested items. When expanded, it renders a
 * DependencyComponentRow for each child. Checkbox changes call ToggleChildren on the model and
 * raise OnChange, and each child's OnChange is forwarded up, so any change reaches the top row.
 * Before the first render, OnParametersSet fills in ExpandChildren, and OnParametersSetAsync may
 * hide the checkbox for system-level controllers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Models.EditModel;
using Silver.Models.EditModel.Controller;
using Silver.Services;
using Syncfusion.Blazor.Buttons;

namespace Silver.Blazor.Editor.Components.Solution.DependencyComponents;

public partial class DependencyComponentRow : SilverSolutionComponentBase
{
    [Parameter]
    public bool? ExpandChildren { get; set; }

    [Parameter]
    public bool DefaultExpandChildren { get; set; } = true;

    [Parameter]
    public bool IsCheckboxDisplayed { get; set; } = true;

    [Parameter]
    public bool DisableSystamLevelSelection { get; set; } = true;

    [CascadingParameter(Name = "EntityDependencyService")]
    public IEntityDependencyService? EDS { get; set; }

    [CascadingParameter(Name = "Dependencies")]
    public List<SilverDependencyEditModel>? Dependencies { get; set; }

    [Parameter]
    public SilverDependencyEditModel Dependency { get; set; }

    [Parameter]
    public EventCallback OnChange { get; set; }

    private bool showControllerPopup = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Dependency == null)
        {
            return;
        }

        // Worked out once per render, and used both to colour the labels and to decide whether the
        // warning icon appears.
        bool suggestion = ShowAsSuggestion();
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dependency-container");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "header");

        builder.OpenComponent<SfCheckBox<bool>>(4);
        // The "invisible" class hides the checkbox but keeps its space, so the labels stay aligned
        // whether it is hidden by the parameter or because the item is selected elsewhere.
        builder.AddComponentParameter(5, "CssClass", IsCheckboxDisplayed && !Dependency.IsSelectedSomewhereElse ? "" : "invisible");
        builder.AddComponentParameter(6, "Indeterminate", Dependency.Indeterminate);
        // The plain onchange event drives the cascade into the children. CheckedChanged below only
        // stores the row's own flag.
        builder.AddComponentParameter(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SelectionChanged));
        // A row selected through its parent can't be changed on its own.
        builder.AddComponentParameter(8, "Disabled", Dependency.IsSelectedByParent);
        builder.AddComponentParameter(9, "Checked", Dependency.IsSelected);
        builder.AddComponentParameter(10, "CheckedChanged", EventCallback.Factory.Create<bool>(this, selected => Dependency.IsSelected = selected));
        builder.AddComponentParameter(11, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => Dependency.IsSelected));
        builder.CloseComponent();

        builder.AddMarkupContent(12, " ");
        builder.OpenElement(13, "label");
        builder.AddAttribute(14, "class", "type " + (suggestion ? "text-warning" : ""));
        builder.AddContent(15, Dependency.Type);
        builder.CloseElement();

        builder.AddMarkupContent(16, " ");
        builder.OpenElement(17, "label");
        builder.AddAttribute(18, "class", "name " + (suggestion ? "text-warning" : ""));
        builder.AddContent(19, Dependency.Name);
        builder.CloseElement();

        builder.AddMarkupContent(20, " ");
        builder.OpenElement(21, "label");
        builder.AddAttribute(22, "class", "name " + (suggestion ? "text-warning" : ""));
        builder.OpenElement(23, "small");
        builder.AddContent(24, Dependency.Description);
        builder.CloseElement();
        builder.CloseElement();

        // The expand toggle appears only for rows with children.
        if (Dependency.Dependencies.Count > 0)
        {
            builder.OpenElement(25, "button");
            builder.AddAttribute(26, "class", "btn btn-sm");
            builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ExpandChildren = !ExpandChildren));
            // `.Value` depends on OnParametersSet having replaced null with DefaultExpandChildren
            // before the first render.
            if (ExpandChildren.Value)
            {
                builder.AddMarkupContent(28, "<i class=\"fas fa-caret-down\"></i>");
            }
            else
            {
                builder.AddMarkupContent(29, "<i class=\"fas fa-caret-right\"></i>");
            }
            builder.CloseElement();
        }

        if (suggestion)
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "ms-3 tooltip-wrapper");
            builder.AddMarkupContent(32, "<i class=\"fas fa-exclamation-triangle text-warning\"></i> ");
            builder.OpenElement(33, "span");
            builder.AddAttribute(34, "class", "tooltip-container");
            builder.OpenElement(35, "table");
            // One table row per controller name in UsedInControllers, shown as the tooltip of the
            // warning icon.
            foreach (var controller in Dependency.UsedInControllers)
            {
                builder.OpenElement(36, "tr");
                builder.OpenElement(37, "td");
                builder.AddContent(38, controller);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();

        // Children are built only while expanded, so collapsed subtrees create no components.
        if (Dependency.Dependencies.Count > 0 && ExpandChildren.Value)
        {
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "childeren " + (ExpandChildren.Value ? "expand" : ""));
            foreach (var child in Dependency.Dependencies)
            {
                // ExpandChildren isn't passed down, so each child starts from its own
                // DefaultExpandChildren, which is true.
                builder.OpenComponent<DependencyComponentRow>(41);
                builder.AddComponentParameter(42, "Dependency", child);
                builder.AddComponentParameter(43, "DisableSystamLevelSelection", DisableSystamLevelSelection);
                // Passes this row's IsCheckboxDisplayed, so a system-level controller that hid its
                // checkbox also hides its descendants' checkboxes.
                builder.AddComponentParameter(44, "IsCheckboxDisplayed", IsCheckboxDisplayed);
                // Wrapping the call with this row as receiver re-renders this row too, then passes
                // the event on to its own parent.
                builder.AddComponentParameter(45, "OnChange", EventCallback.Factory.Create(this, () => OnChange.InvokeAsync()));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    protected override void OnParametersSet()
    {
        if (ExpandChildren == null)
        {
            ExpandChildren = this.DefaultExpandChildren;
        }
    }

    private async Task SelectionChanged(ChangeEventArgs args)
    {
        // args.Value is cast directly to bool. ToggleChildren applies the new state to the subtree
        // before OnChange notifies the parent.
        Dependency.ToggleChildren((bool)args.Value);
        await OnChange.InvokeAsync();
    }

    private void ShowControllerInUsed(MouseEventArgs e)
    {
        showControllerPopup = true;
    }

    private bool ShowAsSuggestion()
    {
        // A row counts as a suggestion only if it is suggested and not selected either here or
        // somewhere else.
        return Dependency.IsSuggestedForSelection && !Dependency.IsSelected && !Dependency.IsSelectedSomewhereElse;
    }

    protected override async Task OnParametersSetAsync()
    {
        // Runs after OnParametersSet and has no await, so the hidden checkbox already applies on
        // the first render.
        if (IsCheckboxDisplayed)
        {
            if (DisableSystamLevelSelection)
            {
                var model = Dependency.Model;
                if (model is BusinessControllerEditModel be)
                {
                    // Only BusinessControllerEditModel models whose Level is exactly "System" lose
                    // their checkbox. Other models keep it.
                    if (be.Level == "System")
                    {
                        IsCheckboxDisplayed = false;
                    }
                }
            }
        }
    }
}
