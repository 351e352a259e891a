/*
 * The dropdowns that list parts of the sample solution are rendered and driven like a user would
 * drive them. The tests open the list, choose an item or type into a combobox, then check the
 * listed texts and every value raised through the callbacks. The components covered are
 * controllers, entity cards, table columns, basement calls (including the offer to save an unknown
 * call) and lookups. The tests also check that default choices are raised on first render, and
 * that excluding lookups changes only the lists.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.General.BasementCalls;
using Silver.Blazor.Editor.Components.General.Dropdowns;
using Silver.Blazor.Editor.Components.Solution.Cards.Utils;
using Silver.Blazor.Editor.Data;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Template;

namespace Silver.Blazor.Editor.Tests;

/// <summary>Dropdowns that list parts of the solution: controllers, cards, table columns, basement calls and lookups.</summary>
public class SolutionDropdownTests : EditorTest
{
    /// <summary>
    /// Open clicks the opener, which by default is the value button of a required dropdown, and
    /// returns the trimmed item texts. The items stay in the markup so Choose can click one
    /// afterwards.
    /// </summary>
    private static List<string> Open<T>(IRenderedComponent<T> cut, string opener = "button.e-ddl-value") where T : IComponent
    {
        cut.Find(opener).Click();
        return cut.FindAll("li.e-list-item").Select(li => li.TextContent.Trim()).ToList();
    }

    /// <summary>
    /// Choose matches by prefix, so "StaffController" finds "StaffController (Employee)". It must
    /// follow Open, because the items exist only once the list is open.
    /// </summary>
    private static void Choose<T>(IRenderedComponent<T> cut, string text) where T : IComponent
        => cut.FindAll("li.e-list-item").First(li => li.TextContent.Trim().StartsWith(text)).Click();

    [Fact]
    public void ControllerDropDown_ListsControllersAndRaisesEntityAndIcon()
    {
        string entityName = null, icon = null;
        BusinessEntityEditModel entity = null;
        var cut = RenderWithSolution<ControllerDropDownComponent>(p => p
            .Add(x => x.SbeName, v => entityName = v)
            .Add(x => x.OnBusinessEntitySelect, v => entity = v)
            .Add(x => x.ControllerIcon, v => icon = v));

        // Each controller is listed with the name of its entity in parentheses.
        Assert.Equal(new[] { "CustomerController (Customer)", "StaffController (Employee)" }, Open(cut));
        Choose(cut, "StaffController");

        // Choosing a controller raises three things: the entity name through SbeName, the entity
        // model, and the controller's icon.
        Assert.Equal(("Employee", "Employee", "fas fa-id-badge"), (entityName, entity?.Name, icon));
        Assert.Contains("StaffController", cut.Find("button.e-ddl-value").TextContent);
    }

    [Fact] // a single controller is chosen by itself and shown bold
    public void ControllerDropDown_SingleControllerChosenByItself()
    {
        string value = null, entityName = null;
        var cut = RenderWithSolution<ControllerDropDownComponent>(p => p
            .Add(x => x.ControllerList, Solution.Controllers.Take(1).ToList())
            .Add(x => x.ValueChanged, v => value = v)
            .Add(x => x.SbeName, v => entityName = v));

        // With a single controller no dropdown is rendered. The name appears in bold, and
        // ValueChanged and SbeName are raised during rendering without any click.
        Assert.Equal("CustomerController", cut.Find("b").TextContent);
        Assert.Equal(("CustomerController", "Customer"), (value, entityName));
        Assert.Empty(cut.FindAll(".e-ddl"));
    }

    [Fact]
    public void CardDropDown_RequiredPicksFirstCardOfTheEntity()
    {
        var cards = Solution.SolutionConfigurations.BusinessEntityCards;
        var values = new List<string>();
        BeCard selected = null;
        var cut = RenderWithSolution<CardDropDownComponent>(p => p
            .Add(x => x.BusinessEntityName, "Customer")
            .Add(x => x.Required, true)
            .Add(x => x.ValueChanged, v => values.Add(v))
            .Add(x => x.OnEditModelSelect, c => selected = c));
        // Because the dropdown is required and has no Value, it picks the entity's first card
        // while rendering. That first pick is the first ValueChanged entry, and the second entry
        // comes from the user's choice.
        Assert.Equal("Customer summary", cut.Find("button.e-ddl-value").TextContent.Trim());

        Assert.Equal(new[] { "Customer summary", "Customer contact" }, Open(cut));
        Choose(cut, "Customer contact");

        Assert.Equal(new[] { cards[0].ControlId.ToString(), cards[1].ControlId.ToString() }, values);
        Assert.Same(cards[1], selected);
    }

    [Fact] // the chosen card is raised once, not again on each pass of the parameters, which keep the css class
    public void CardDropDown_RaisesTheChosenCardOnce()
    {
        var card = Solution.SolutionConfigurations.BusinessEntityCards[1];
        var selected = new List<BeCard>();
        var cut = RenderWithSolution<CardDropDownComponent>(p => p
            .Add(x => x.BusinessEntityName, "Customer")
            .Add(x => x.Value, card.ControlId.ToString())
            .Add(x => x.OnEditModelSelect, c => selected.Add(c)));
        // The second render passes only CssString, yet the card chosen through Value must still
        // have been raised just once.
        cut.Render(p => p.Add(x => x.CssString, "w-100"));

        Assert.Equal(new[] { card }, selected);
        Assert.Contains("w-100", cut.Find("span.e-combobox").ClassName);
    }

    [Theory] // an entity without cards, or no entity
    [InlineData("Order")]
    [InlineData(null)]
    public void CardDropDown_NoCardShowsMessageWithLinkToCreateOne(string entity)
    {
        var cut = RenderWithSolution<CardDropDownComponent>(p => p
            .Add(x => x.BusinessEntityName, entity)
            .Add(x => x.Required, true));

        // With a null entity the interpolated message reads "No card for  is found!". The primary
        // button then navigates to the Cards page of the sample-shop solution.
        Assert.Contains($"No card for {entity} is found!", cut.Markup);
        cut.Find("button.btn-primary").Click();
        Assert.EndsWith("/Editor/sample-shop/Cards", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void TableColumnDropDown_ListsColumnsWithTypeAndRaisesChoice()
    {
        string chosen = null;
        var columns = Solution.BaseEntities[0].Properties.Property.Select(p => p.DbColumnInfo).ToList();
        var cut = RenderWithSolution<TableColumnDropDownList>(p => p
            .Add(x => x.Columns, columns)
            .Add(x => x.OnValueChange, v => chosen = v));

        // Each item shows the column name followed by its type, but the plain column name is what
        // gets raised.
        Assert.Contains("Phone (nvarchar)", Open(cut));
        Choose(cut, "Phone");

        Assert.Equal("Phone", chosen);
    }

    [Fact]
    public void BasementCallSelector_FiltersByNameOrFunctionAndRaisesChoice()
    {
        string value = null;
        int changed = 0;
        // The counter shows that choosing a call raises the app state's BasementCallChanged event
        // exactly once.
        Services.GetRequiredService<IEditorAppState>().BasementCallChanged += () => changed++;
        var cut = RenderWithSolution<BasementCallSelector>(p => p.Add(x => x.ValueChanged, v => value = v));
        // Only the first span of each item is read, which holds the call's name rather than its
        // function.
        string[] Names() => cut.FindAll("li.e-list-item div > span:first-child").Select(s => s.TextContent).ToArray();

        // "Orders" matches the name GetOrders, while "@CompanyId" matches only the function of
        // GetCustomers. The value raised is the function, not the name.
        cut.Find("input.e-combobox").Input("Orders");
        Assert.Equal(new[] { "GetOrders" }, Names());
        cut.Find("input.e-combobox").Input("@CompanyId");
        Assert.Equal(new[] { "GetCustomers" }, Names());
        cut.Find("li.e-list-item").Click();

        Assert.Equal(("Basement:GetCustomers(@CompanyId)", 1), (value, changed));
    }

    [Theory] // a typed basement call that does not exist offers the save dialog
    [InlineData("Basement:NewCall(@Id)", true)]
    [InlineData("Basement:GetOrders(@CustomerId)", false)]
    [InlineData("Basement:Count(@Id)", true)] // only a part of an existing call
    public void BasementCallSelector_OffersSaveForNewCall(string typed, bool offered)
    {
        // The added call nests Basement:Count(@Id) inside its function. The third case therefore
        // shows that a typed text matching only part of an existing function still counts as a new
        // call.
        Solution.BasementCalls.Add(new() { Name = "GetTotal", Function = "Basement:GetTotal(Basement:Count(@Id))" });
        var cut = RenderWithSolution<BasementCallSelector>();
        // The text is both typed (Input) and committed (Change) before the save button is checked.
        cut.Find("input.e-combobox").Input(typed);
        cut.Find("input.e-combobox").Change(typed);

        var save = cut.Find("button.ml-1");
        // The save button is hidden through d-none on its grandparent element. The button is
        // clicked in every case, and the dialog's first textbox carries the typed text.
        Assert.Equal(offered, !save.ParentElement.ParentElement.ClassList.Contains("d-none"));
        save.Click();
        Assert.Equal(typed, cut.Find(".e-dialog input.e-textbox").GetAttribute("value"));
    }

    [Fact]
    public void LookupDropDown_ListsLookupsAndRaisesChoice()
    {
        string value = null;
        var cut = RenderWithSolution<LookupDropDownComponent>(p => p.Add(x => x.ValueChanged, v => value = v));

        Assert.Equal(new[] { "Countries", "CustomerStatus" }, Open(cut));
        Choose(cut, "CustomerStatus");

        Assert.Equal("CustomerStatus", value);
    }

    [Theory] // excluded lookups are left out of the dropdown and the combobox, not out of the solution
    [InlineData(true, "button.e-ddl-value")]
    [InlineData(false, "span.e-ddl-icon")]
    public void LookupDropDown_LeavesOutExcluded(bool required, string opener)
    {
        // The required form is opened by its value button, while the optional one is a combobox
        // opened by its dropdown icon.
        var cut = RenderWithSolution<LookupDropDownComponent>(p => p
            .Add(x => x.IsRequired, required)
            .Add(x => x.ExcludedLookup, new[] { "Countries" }));

        Assert.Equal(new[] { "CustomerStatus" }, Open(cut, opener));
        Assert.Equal(2, Solution.Lookups.Count);
    }
}
