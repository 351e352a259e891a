/*
 * Renders the constraint list and the query Where editor with the sample solution and drives them
 * through their dropdowns, checking both the bound edit models and the markup. The Choose helper
 * opens a dropdown, records its listed items and clicks one, so the tests can assert which
 * properties, operators or fields were offered. Each dropdown is passed as a function because a
 * click re-renders the component, and an element found before the click would no longer match the
 * current markup.
 */
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components.Forms;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.General.ParametersAndConditions;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.CopyAction;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The constraint list and the query's Where editor.</summary>
public class ConditionEditorTests : EditorTest
{
    /// <summary>
    /// The sample solution's Customer entity; First throws if the sample holds no entity of that
    /// name, which fails every test here that uses it.
    /// </summary>
    private BusinessEntityEditModel Customer => Solution.BusinessEntities.First(x => x.Name == "Customer");

    /// <summary>
    /// Returns the item texts as listed once the dropdown is open and before the choice is made, so
    /// a caller can check what was offered even though the click closes the list.
    /// </summary>
    private static List<string> Choose<T>(IRenderedComponent<T> cut, Func<IElement> dropdown, string item) where T : Microsoft.AspNetCore.Components.IComponent
    {
        dropdown().QuerySelector(".e-ddl-value, .e-ddl-icon").Click();
        var items = dropdown().QuerySelectorAll(".e-list-item").Select(x => x.TextContent.Trim()).ToList();
        // Looks the dropdown up again instead of reusing the node from the opening click, which
        // re-rendered it; First throws when the wanted item is not listed.
        dropdown().QuerySelectorAll(".e-list-item").First(x => x.TextContent.Trim() == item).Click();
        return items;
    }

    [Fact]
    public void Constraints_AddARow_DataTypeAndOperatorsFollowTheProperty_NullOperatorHidesTheValue()
    {
        var constraints = new ConstraintsEditModel();
        int deleted = 0;
        // The list is rendered as if inside an EditForm, with an EditContext over the same model;
        // OnConstraintDelete counts clicks on the card-level Delete button.
        var cut = RenderWithSolution<ConstraintsListComponent>(p => p.AddCascadingValue(new EditContext(constraints)).Add(x => x.Title, "Visible when").Add(x => x.Constratins, constraints)
            .Add(x => x.SourceBSE, Customer).Add(x => x.IsDeletable, true).Add(x => x.OnConstraintDelete, () => deleted++));
        cut.Find("button[title=Delete]").Click();
        Assert.Equal(1, deleted);

        cut.Find(".card-header button[title='Add new constraint']").Click();
        var row = () => cut.Find("tbody tr");
        // Once a row exists, the header shows a marker button whose title says constraints exist.
        Assert.NotNull(cut.Find("button[title='One or more constaints exist']"));
        // Choosing the Since property sets the row's data type from that property, here datetime,
        // which the last dropdown shows as Datetime.
        Choose(cut, () => row().QuerySelectorAll(".e-ddl")[0], "Since");
        Assert.Equal("Since", constraints.Constraint[0].PropertyName);
        Assert.Equal("datetime", constraints.Constraint[0].DataType);
        Assert.Equal("Datetime", row().QuerySelectorAll(".e-ddl-value")[^1].TextContent.Trim());

        // The operator list follows the data type: a datetime offers Between but not Contains.
        // Choosing Is null stores IsNull and removes both the value editor and the data type
        // dropdown, leaving two dropdowns.
        var operators = Choose(cut, () => row().QuerySelectorAll(".e-ddl")[1], "Is null");
        Assert.Contains("Between", operators);
        Assert.DoesNotContain("Contains", operators);
        Assert.Equal("IsNull", constraints.Constraint[0].Operator);
        Assert.Null(row().QuerySelector(".parameter-value-container"));
        Assert.Equal(2, row().QuerySelectorAll(".e-ddl").Length); // no data type either

        // Deleting the only row empties the list, and the card-level Delete button is still
        // rendered.
        row().QuerySelector("button[title='Delete this constraint']").Click();
        Assert.Empty(constraints.Constraint);
        Assert.NotNull(cut.Find("button[title=Delete]"));
    }

    [Fact] // comparing with a data source, the data type follows the chosen field
    public void Constraints_DataTypeFollowsTheChosenDataSourceField()
    {
        var constraints = new ConstraintsEditModel();
        // With DoubleSideCompare the value side becomes a combobox over DataSource, and
        // DataSourceTypes maps each field name to the data type the row takes when that field is
        // chosen.
        var cut = RenderWithSolution<ConstraintsListComponent>(p => p.AddCascadingValue(new EditContext(constraints)).Add(x => x.Constratins, constraints).Add(x => x.SourceBSE, Customer)
            .Add(x => x.DoubleSideCompare, true).Add(x => x.DataSource, new List<string> { "Total", "Created" })
            .Add(x => x.DataSourceTypes, new Dictionary<string, string> { ["Total"] = "float", ["Created"] = "datetime" }));

        cut.Find(".card-header button[title='Add new constraint']").Click();
        // Picking Created stores it as the property parameter and takes datetime from the map; the
        // fields are listed in DataSource's order.
        var fields = Choose(cut, () => cut.Find("span.e-combobox"), "Created");
        Assert.Equal(new[] { "Total", "Created" }, fields);
        Assert.Equal("Created", constraints.Constraint[0].PropertyParameter.Value);
        Assert.Equal("datetime", constraints.Constraint[0].DataType);
    }

    [Fact]
    public void QueryWhere_AddSetsTheDataTypeFromTheBaseEntity_AndRemoves()
    {
        var where = new Where();
        int changes = 0;
        // The Where editor gets its entity from a cascading value named BusinessEntity, not from a
        // parameter; OnChange is counted.
        var cut = RenderWithSolution<QueryWhereComponent>(p => p.AddCascadingValue("BusinessEntity", Customer)
            .Add(x => x.Where, where).Add(x => x.OnChange, _ => changes++));

        cut.Find(".card-header button").Click();
        Assert.Single(where.Appends);
        // Zip is listed by its own name but stored as the path Address.Zip; the data type may only
        // be set after a later render, hence the waits.
        Choose(cut, () => cut.Find("tbody .e-ddl"), "Zip");
        Assert.Equal("Address.Zip", where.Appends[0].PropertyName);
        cut.WaitForAssertion(() => Assert.Equal("string", where.Appends[0].DataType));
        Choose(cut, () => cut.Find("tbody .e-ddl"), "CustomerId");
        cut.WaitForAssertion(() => Assert.Equal("int", where.Appends[0].DataType));
        cut.WaitForAssertion(() => Assert.Equal("Integer", cut.FindAll("tbody .e-ddl-value")[^1].TextContent.Trim()));

        cut.Find("tbody .fa-times").ParentElement.Click();
        Assert.Empty(where.Appends);
        // OnChange fired twice over the add, the two choices and the removal; the test fixes only
        // the total, not which steps raised it.
        Assert.Equal(2, changes);
    }

    [Theory] // "in" shows the lookup instead of the value, null operators hide the value and its data type
    [InlineData("Equal", false, true)]
    [InlineData("In", true, false)]
    [InlineData("IsNull", false, false)]
    [InlineData("IsNotNull", false, false)]
    public void QueryWhere_OperatorDecidesWhatIsShown(string op, bool lookup, bool value)
    {
        // Each case starts from one append on Name with its operator already set, so the first
        // render alone decides which cells are shown.
        var where = new Where { Appends = { new Append { PropertyName = "Name", Operator = op } } };
        var cut = RenderWithSolution<QueryWhereComponent>(p => p.AddCascadingValue("BusinessEntity", Customer).Add(x => x.Where, where));

        var cells = cut.FindAll("tbody td");
        // A cell counts as hidden when it has either d-none or invisible. Cell 2 is the lookup,
        // and cells 3 and 4 both follow the value flag, so In shows the lookup in place of the
        // value.
        bool Shown(IElement cell) => !cell.ClassList.Contains("d-none") && !cell.ClassList.Contains("invisible");
        Assert.Equal(lookup, Shown(cells[2]));
        Assert.Equal(value, Shown(cells[3]));
        Assert.Equal(value, Shown(cells[4]));
    }
}
