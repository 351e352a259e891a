/*
 * Renders the editor's dropdown pickers against the test solution, opens them by their value
 * button, and checks the listed texts, choices made without a click, disabled items and the values
 * they raise. Open and Pick read the same list items, so a test opens a dropdown before picking
 * from it. Several tests first change the solution in place: they clear the OData domains, remove
 * an identifier or add an unnamed entity. The data type tests, through the dropdown and
 * IDataTypeService, fix which type names each database column type allows and when a choice is
 * reported as invalid.
 */
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.General.Dropdowns;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Example.Components.Pages;
using Silver.Blazor.Editor.Services;
using Silver.Models;
using Silver.Models.Actions;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.ViewModels;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The dropdowns that pick a domain, an action variable, a data type, a business entity or one of its properties.</summary>
public class PickerTests : EditorTest
{
    /// <summary>
    /// Clicks the value button and returns the trimmed texts in rendered order, not sorted. The
    /// selector can be changed to read group headers instead of items.
    /// </summary>
    private static List<string> Open<T>(IRenderedComponent<T> cut, string item = ".e-list-item") where T : Microsoft.AspNetCore.Components.IComponent
    {
        cut.Find(".e-ddl-value").Click();
        return cut.FindAll(item).Select(x => x.TextContent.Trim()).ToList();
    }

    /// <summary>
    /// First throws when no item has the text, so a typo fails the test at once.
    /// </summary>
    private static void Pick<T>(IRenderedComponent<T> cut, string text) where T : Microsoft.AspNetCore.Components.IComponent
        => cut.FindAll(".e-list-item").First(x => x.TextContent.Trim() == text).Click();

    /// <summary>
    /// Looks up the entity by name on each use.
    /// </summary>
    private BusinessEntityEditModel Customer => Solution.BusinessEntities.First(x => x.Name == "Customer");

    [Fact]
    public void DomainDropdowns_ListDomainsAndTheIdentifiersOfTheChosenOne()
    {
        string domain = null;
        var domains = RenderWithSolution<DomainDropDownComponent>(p => p.Add(x => x.ValueChanged, v => domain = v));
        // Domains are listed in this order: the database domain, then the OData one.
        Assert.Equal(new[] { "ShopDb", "Catalog" }, Open(domains));
        Pick(domains, "Catalog");
        Assert.Equal("Catalog", domain);

        // The identifiers shown belong to the domain picked above.
        var identifiers = RenderWithSolution<DomainIdentifierDropDownComponent>(p => p.Add(x => x.Domain, domain));
        Assert.Equal(new[] { "Customers", "Orders" }, Open(identifiers));
    }

    [Fact] // a single domain is chosen by itself, and so is its single identifier
    public void DomainDropdowns_ChooseTheOnlyDomainAndIdentifierByThemselves()
    {
        // This leaves one domain with one identifier. Both dropdowns then show and raise that
        // value during their first render, with no click.
        Solution.Configuration.OdataDomains.Clear();
        Solution.Configuration.OleDBDomains[0].Identifiers.RemoveAt(1);
        string domain = null, identifier = null;
        var domains = RenderWithSolution<DomainDropDownComponent>(p => p.Add(x => x.ValueChanged, v => domain = v));
        var identifiers = RenderWithSolution<DomainIdentifierDropDownComponent>(p => p
            .Add(x => x.Domain, "ShopDb").Add(x => x.ValueChanged, v => identifier = v));

        Assert.Equal("ShopDb", domains.Find(".e-ddl-value").TextContent.Trim());
        Assert.Equal("ShopDb", domain);
        Assert.Equal("dbo", identifiers.Find(".e-ddl-value").TextContent.Trim());
        Assert.Equal("dbo", identifier);
    }

    [Fact]
    public void ActionVariableDropdown_ListsTheActionsVariablesAndRaisesTheChoice()
    {
        var action = new DataParserAction
        {
            Variables =
            {
                new() { ID = "1", Name = "Customers", Variable = "Data", Type = "DataTable", SourceAction = "Load customers" },
                new() { ID = "2", Name = "Rows", Variable = "Collection", Type = "List" },
                new() { ID = "3", Name = "Uploads", Variable = "FileCollection", Type = "Files" },
                new() { ID = "4", Name = "Settings", Variable = "File", Type = "File", FileType = "json" },
            }
        };
        ActionVariableMeta chosen = null;
        var cut = RenderWithSolution<ActionVariableDropdownList>(p => p.Add(x => x.Action, action).Add(x => x.IsDataSource, true)
            .Add(x => x.IncludeFileCollection, true).Add(x => x.IncludeTextFiles, true).Add(x => x.OnInputSelect, v => chosen = v));

        Open(cut);
        // With these flags, the DataTable, file-collection and json file variables are listed, and
        // the plain collection variable Rows is not.
        Assert.Equal(new[] { "Customers", "Uploads", "Settings" }, cut.FindAll(".actionMeta-informationCard .name").Select(x => x.TextContent.Trim()));
        Assert.Contains("Source Action : Load customers", cut.Find(".actionMeta-informationCard").TextContent);
        Assert.Contains("(json)", cut.FindAll(".actionMeta-informationCard")[2].TextContent);
        // Index 1 is Uploads, the second listed item.
        cut.FindAll(".e-list-item")[1].Click();
        Assert.Equal("Uploads", chosen.Name);
        // The closed dropdown shows the chosen variable's name in bold.
        Assert.Equal("Uploads", cut.Find(".e-ddl-value strong").TextContent);

        // the only collection variable is chosen by itself
        RenderWithSolution<ActionVariableDropdownList>(p => p.Add(x => x.Action, action).Add(x => x.IsCollectionSource, true)
            .Add(x => x.OnInputSelect, v => chosen = v));
        // The callback fires during rendering, so chosen already holds Rows when this line runs.
        Assert.Equal("Rows", chosen.Name);
    }

    [Fact]
    public void DatatypeDropdown_OffersTheTypesOfATinyintColumnAndRaisesTheChange()
    {
        // Per the assertions below, IsActive is a tinyint column whose DataType starts as "bool".
        var isActive = Customer.GetBaseProperty("IsActive");
        string raised = null;
        int appStateEvents = 0;
        // Counts the app-wide notifications, so the test can check that one pick raises exactly
        // one event.
        Services.GetRequiredService<IEditorAppState>().DataTypeChanged += () => appStateEvents++;
        var cut = RenderWithSolution<DatatypeDropDownlist>(p => p.Add(x => x.Property, isActive).Add(x => x.Value, "bool")
            .Add(x => x.OnDataTypeChange, v => raised = v));

        // With TreatAsBoolean off, the current "bool" value is invalid for a tinyint column, so
        // the frame is marked with e-error.
        Assert.Contains("e-error", cut.Find(".e-ddl").ClassName); // a Boolean in a tinyint column not treated as boolean
        isActive.TreatAsBoolean = true; // the property asks for a revalidation
        // The test renders nothing itself, so it polls until the dropdown has reacted to the
        // property change.
        cut.WaitForAssertion(() => Assert.DoesNotContain("e-error", cut.Find(".e-ddl").ClassName));
        // Turned back off before the list is checked. Boolean is still offered: a tinyint column
        // allows all three types.
        isActive.TreatAsBoolean = false;
        Assert.Equal(new[] { "Boolean", "String", "Integer" }, Open(cut));
        Pick(cut, "Integer");
        // The raised value is the type name "int", not the shown text "Integer".
        Assert.Equal("int", raised);
        Assert.Equal(1, appStateEvents);
    }

    [Fact] // the example binds each dropdown to its property's DataType, which the error frame reads
    public void ExampleDataTypeSection_PickingAnAllowedTypeClearsTheErrorFrame()
    {
        var cut = RenderWithSolution<Entities>();
        // The first data type dropdown on the example page is the IsActive one.
        var isActive = cut.FindComponents<DatatypeDropDownlist>()[0];
        Assert.Contains("e-error", isActive.Find(".e-ddl").ClassName);

        Open(isActive);
        Pick(isActive, "Integer");

        Assert.DoesNotContain("e-error", isActive.Find(".e-ddl").ClassName);
    }

    [Fact] // only the types allowed for the column, the first one when the value is not one of them
    public void DatatypeDropdown_ReplacesAValueTheColumnDoesNotAllowWithTheFirstAllowed()
    {
        string bound = null;
        var property = new Property { DataType = "int", DbColumnInfo = new DbColumnInfo { COLUMN_NAME = "Done", DATA_TYPE = "bit" } };
        var cut = RenderWithSolution<DatatypeDropDownlist>(p => p.Add(x => x.Property, property).Add(x => x.Value, "int")
            .Add(x => x.ValueChanged, v => bound = v));

        // A bit column allows only bool and string, so "int" is replaced by the first allowed type
        // and ValueChanged is raised during render.
        Assert.Equal("bool", bound);
        Assert.Equal("Boolean", cut.Find(".e-ddl-value").TextContent.Trim());
        Assert.Equal(new[] { "Boolean", "String" }, Open(cut));
    }

    [Theory] // DataTypeValidation for tinyint and char columns
    [InlineData("tinyint", "bool", false, 0, true)]
    [InlineData("tinyint", "bool", true, 0, false)]
    [InlineData("tinyint", "int", false, 0, false)]
    [InlineData("char", "bool", false, 1, false)]
    [InlineData("nchar", "bool", false, 5, true)]
    [InlineData("char", "int", false, 1, true)]
    public void DataTypeValidation_JudgesTinyintAndCharColumns(string column, string dataType, bool treatAsBoolean, int maxLength, bool invalid)
    {
        var property = new Property
        {
            DataType = dataType, TreatAsBoolean = treatAsBoolean,
            DbColumnInfo = new DbColumnInfo { DATA_TYPE = column }, Input = new PropertyInput { MaxLength = maxLength }
        };
        // A failed check is reported as text beginning with "Invalid", so the test compares only
        // that prefix.
        string result = Services.GetRequiredService<IDataTypeService>().DataTypeValidation(property, Solution);
        Assert.Equal(invalid, result.StartsWith("Invalid"));
    }

    [Fact]
    public void BusinessEntityDropdown_ListsTheNamedEntitiesAndRaisesTheChosenOne()
    {
        // An entity with no name is added; the expected list shows that it is not listed.
        Solution.BusinessEntities.Add(new BusinessEntityEditModel());
        string value = null;
        BusinessEntityEditModel model = null;
        var cut = RenderWithSolution<BusinessEntityDropDownComponent>(p => p
            .Add(x => x.ValueChanged, v => value = v).Add(x => x.OnEditModelSelect, v => model = v));

        Assert.Equal(new[] { "Customer", "Employee", "Order" }, Open(cut));
        Pick(cut, "Employee");
        Assert.Equal("Employee", value);
        // The raised model is the solution's own instance, not a copy.
        Assert.Same(Solution.BusinessEntities[1], model);
    }

    [Fact] // a disabled entity is marked and cannot be selected
    public void BusinessEntityDropdown_RefusesADisabledEntity()
    {
        var order = Solution.BusinessEntities.First(x => x.Name == "Order");
        string value = null;
        var cut = RenderWithSolution<BusinessEntityDropDownComponent>(p => p
            .Add(x => x.DisableItemList, new List<BusinessEntityEditModel> { order }).Add(x => x.ValueChanged, v => value = v));

        Open(cut);
        // The disabled entity's text sits in an element with the e-disabled class inside its list
        // item.
        Assert.Equal("Order", cut.Find(".e-list-item .e-disabled").TextContent);
        Pick(cut, "Order");
        Assert.Null(value);
        // The list is still rendered after the click, so the popup stayed open.
        Assert.NotEmpty(cut.FindAll(".e-list-item")); // still open, nothing chosen
    }

    [Fact]
    public void PropertyDropdown_GroupsByBaseEntityAndPrefixesOnlyLinkedProperties()
    {
        string value = null;
        SilverComboBoxModel item = null;
        var cut = RenderWithSolution<BusinessEntityPropertyDropDown>(p => p.Add(x => x.BusinessEntity, Customer)
            .Add(x => x.ValueChanged, v => value = v).Add(x => x.ValueHasChanged, v => item = v));

        // Items are grouped under the entity itself and its linked Address entity, ten items in
        // all.
        Assert.Equal(new[] { "Customer", "Address" }, Open(cut, ".e-list-group-item"));
        Assert.Equal(10, cut.FindAll(".e-list-item").Count);
        Pick(cut, "City");
        // A property from a linked entity gets that entity's name as a prefix, and the item's
        // AdditionalData records it.
        Assert.Equal("Address.City", value);
        Assert.Equal("Address", item.AdditionalData["BaseEntityName"]);
        Open(cut);
        Pick(cut, "Phone");
        // A property of Customer itself has no prefix.
        Assert.Equal("Phone", value);
    }

    [Fact] // excluded and non-searchable properties left out; a value that does not exist corrected
    public void PropertyDropdown_LeavesOutExcludedAndUnsearchableProperties_AndCorrectsAnUnknownValue()
    {
        var cut = RenderWithSolution<BusinessEntityPropertyDropDown>(p => p.Add(x => x.BusinessEntity, Customer)
            .Add(x => x.OnlySearchableFields, true).Add(x => x.ExcludedProperties, new List<string> { "Name" }));
        // Name is excluded, and the properties that are not searchable drop out, leaving these
        // four.
        Assert.Equal(new[] { "CustomerId", "IsActive", "Since", "City" }, Open(cut));

        string value = null;
        RenderWithSolution<BusinessEntityPropertyDropDown>(p => p.Add(x => x.BusinessEntity, Customer)
            .Add(x => x.Value, "Nickname").Add(x => x.ValueChanged, v => value = v));
        // "Nickname" is not a Customer property, so the value is replaced by the first property,
        // CustomerId, and raised.
        Assert.Equal("CustomerId", value);
    }
}
