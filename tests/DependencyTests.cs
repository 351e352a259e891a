/*
 * Tests the dependency tree row and the edit model's selection logic on a small tree: a Customer
 * root with two controllers from the sample solution and one suggested lookup. Ticking the root
 * marks every child as selected by its parent, which disables their boxes and drops the suggestion
 * tooltip. The caret buttons collapse and expand the children, and ToggleChildren is also called
 * directly to check that it reaches grandchildren.
 */
using AngleSharp.Dom;
using Silver.Blazor.Editor.Components.Solution.DependencyComponents;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The dependency tree: selection with children, expand/collapse, suggestions and system-level controllers.</summary>
public class DependencyTests : EditorTest
{
    /// <summary>
    /// Built anew on each call, so each test changes only its own copy. Controllers[0] and [1] come
    /// from the sample solution, and only the Countries lookup is suggested, with one controller
    /// listed as using it.
    /// </summary>
    private SilverDependencyEditModel Tree() => new()
    {
        Type = "BusinessEntity",
        Name = "Customer",
        Dependencies =
        {
            new() { Type = "Controller", Name = "CustomerController", Model = Solution.Controllers[0] },
            new() { Type = "Controller", Name = "StaffController", Model = Solution.Controllers[1] },
            new() { Type = "Lookup", Name = "Countries", IsSuggestedForSelection = true, UsedInControllers = { "CustomerController" } }
        }
    };

    /// <summary>
    /// Finds a row by its label text; First throws if no header shows that name.
    /// </summary>
    private static IElement Header(IRenderedComponent<DependencyComponentRow> cut, string name)
        => cut.FindAll("div.header").First(h => h.QuerySelector("label.name").TextContent == name);

    [Fact]
    public void DependencyRow_SelectsChildrenCollapsesAndMarksSuggestions()
    {
        var tree = Tree();
        int changes = 0;
        var cut = RenderWithSolution<DependencyComponentRow>(p => p
            .Add(x => x.Dependency, tree)
            .Add(x => x.OnChange, () => changes++));
        var suggestion = Header(cut, "Countries");
        Assert.Contains("text-warning", suggestion.QuerySelector("label.name").ClassName);
        // A suggested item is coloured as a warning, and its tooltip lists the controllers that
        // use it.
        Assert.Equal("CustomerController", suggestion.QuerySelector(".tooltip-container td").TextContent);

        // Ticking the root raises OnChange once, not once for each child.
        Header(cut, "Customer").QuerySelector("input").Change(true);

        Assert.Equal(1, changes);
        Assert.All(tree.Dependencies, d => Assert.True(d.IsSelected && d.IsSelectedByParent));
        Assert.True(Header(cut, "CustomerController").QuerySelector("input").HasAttribute("disabled"));
        Assert.Empty(Header(cut, "Countries").QuerySelectorAll(".tooltip-container"));

        // Collapsing leaves only the root's header; expanding brings back all four.
        cut.Find("button .fa-caret-down").ParentElement.Click();
        Assert.Single(cut.FindAll("div.header"));
        cut.Find("button .fa-caret-right").ParentElement.Click();
        Assert.Equal(4, cut.FindAll("div.header").Count);
    }

    [Theory] // system-level controllers cannot be selected unless allowed
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void DependencyRow_HidesCheckboxOfSystemController(bool disableSystemLevel, bool hidden)
    {
        var cut = RenderWithSolution<DependencyComponentRow>(p => p
            .Add(x => x.Dependency, Tree())
            .Add(x => x.DisableSystamLevelSelection, disableSystemLevel));

        // Only StaffController is expected to count as system level here. When
        // DisableSystamLevelSelection is set its checkbox wrapper is made invisible rather than
        // removed.
        Assert.Equal(hidden, Header(cut, "StaffController").QuerySelector(".e-checkbox-wrapper").ClassList.Contains("invisible"));
        Assert.DoesNotContain("invisible", Header(cut, "CustomerController").QuerySelector(".e-checkbox-wrapper").ClassName);
    }

    [Fact] // unselecting releases the whole branch
    public void ToggleChildren_SelectsAndReleasesGrandchildren()
    {
        var tree = Tree();
        var grandchild = new SilverDependencyEditModel { Name = "CountryCode" };
        tree.Dependencies[2].Dependencies.Add(grandchild);

        // ToggleChildren walks the whole subtree: the grandchild under Countries is reached, and
        // turning it off clears both flags below the root, including on Countries itself.
        tree.ToggleChildren(true);
        Assert.True(grandchild.IsSelected && grandchild.IsSelectedByParent);
        tree.ToggleChildren(false);

        Assert.False(grandchild.IsSelected || grandchild.IsSelectedByParent || tree.Dependencies[2].IsSelected);
    }
}
