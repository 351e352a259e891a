/*
 * Renders the editor's parameter components against the test solution, with a signed-in session
 * whose one security property maps "User id" to UserId. The tests drive the components with clicks
 * and typed input and stub the Monaco JavaScript calls. They cover mention suggestions in the
 * dynamic-variable textbox and its pop-up editor, how the Monaco-based input follows parent value
 * changes, and the type menu and value editors of a parameter row. They also cover which types the
 * menu offers, null warnings and the parameter generator dialog. One test runs the
 * silver-editor.js copied beside the test assembly under Node, with a fake monaco global, to check
 * where completions start and what they insert.
 */
using System.Diagnostics;
using System.Text.Json;
using BlazorMonaco.Editor;
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.General.ParametersAndConditions;
using Silver.Blazor.Editor.Components.General.SilverVariable;
using Silver.Blazor.Editor.Components.Solution.BasementCalls;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.BusinessEntities;
using Silver.Models;
using Silver.Models.Enums;
using Silver.Models.SilverModels;

namespace Silver.Blazor.Editor.Tests;

/// <summary>Parameter values: dynamic-variable text, the type/value selector row and the parameter generator.</summary>
public class ParameterTests : EditorTest
{
    /// <summary>
    /// Runs before every test, so security menus have one property to offer; their items show its
    /// mapping name, UserId.
    /// </summary>
    public ParameterTests()
        => Users.SignIn(new SilverUserSession
        {
            SecurityProperties = new BusinessEntityProperties { new BusinessEntityProperty { Name = "User id", MappingPropertyName = "UserId" } }
        });

    /// <summary>
    /// Opens a dropdown by its value button, then clicks the first item whose trimmed text matches;
    /// First throws when no item matches.
    /// </summary>
    private static void Choose<T>(IRenderedComponent<T> dropdown, string text) where T : IComponent
    {
        dropdown.Find("button.e-ddl-value").Click();
        dropdown.FindAll("li.e-list-item").First(li => li.TextContent.Trim() == text).Click();
    }

    /// <summary>
    /// Returns the ids of the type menu's items, which the tests compare with parameter type names.
    /// </summary>
    private static string[] TypeMenu<T>(IRenderedComponent<T> cut) where T : IComponent
    {
        cut.Find("button.e-dropdown-btn").Click();
        return cut.FindAll("li.e-item").Select(li => li.Id).ToArray();
    }

    [Fact]
    public void DynamicVariableTextbox_SuggestsSecurityVariablesAndDialogReturnsEditedText()
    {
        var texts = new List<string>();
        var cut = RenderWithSolution<SilverDynamicVariableTextbox>(p => p
            .Add(x => x.Text, "Hi")
            .Add(x => x.TextChanged, v => texts.Add(v)));

        // Typing "$User" opens the mention list, and clicking its item puts SilverSession.UserId
        // in place of "$User".
        cut.Find("input.e-textbox").Input("Hi $User");
        cut.Find(".e-mention li.e-list-item").Click();

        // The predicate accepts any arguments, so every getValue call returns the edited text the
        // OK button reads.
        JSInterop.Setup<string>("blazorMonaco.editor.getValue", _ => true).SetResult("{{SilverSession.UserId}}");
        cut.Find(".popup-btn-container button").Click();
        // The Monaco editor appears only after the popup opens, so the test waits up to three
        // seconds for it.
        cut.WaitForState(() => cut.FindAll(".monaco-editor-container").Count == 1, TimeSpan.FromSeconds(3));
        cut.FindAll(".e-footer-content button").First(b => b.TextContent == "OK").Click();

        // Two TextChanged values are expected: the mention's result, then the braced text returned
        // by OK.
        cut.WaitForAssertion(() => Assert.Equal(new[] { "Hi SilverSession.UserId", "{{SilverSession.UserId}}" }, texts));
        Assert.Empty(cut.FindAll(".e-dialog"));
        // The textbox passes "STRING" as the variable type when it loads its suggestions.
        Assert.Equal("STRING", JSInterop.VerifyInvoke("fillSuggestion").Arguments[1]);
    }

    [Fact] // a value the parent changes reaches the editor that was built with the old one, and only such a value
    public async Task DynamicVariableInput_ShowsAValueTheParentChanged()
    {
        var cut = Render<SilverDynamicVariableInput>(p => p.AddCascadingValue(Solution).Add(x => x.Value, "old"));
        // Re-rendering with a different value pushes it into the existing editor through setValue.
        cut.Render(p => p.Add(x => x.Value, "new"));
        Assert.Equal("new", JSInterop.VerifyInvoke("blazorMonaco.editor.setValue").Arguments[1]);

        JSInterop.Setup<string>("blazorMonaco.editor.getValue", _ => true).SetResult("typed");
        var editor = cut.FindComponent<StandaloneCodeEditor>().Instance;
        await cut.InvokeAsync(() => editor.OnDidChangeModelContent.InvokeAsync(new ModelContentChangedEvent()));
        // After the editor reports typed content, the same "new" value is passed again. The count
        // of 1 proves this second pass made no further setValue call.
        cut.Render(p => p.Add(x => x.Value, "new")); // passed again, as a cascading value's change does
        JSInterop.VerifyInvoke("blazorMonaco.editor.setValue", 1);
    }

    [Fact] // '$' opens the suggestions inside JSON strings too, and a suggestion replaces the '$' as the textbox's do
    public void DynamicVariableInput_DollarOpensSuggestionsInJsonStringsThatReplaceIt()
    {
        Render<SilverDynamicVariableInput>(p => p.AddCascadingValue(Solution).AddCascadingValue("DynamicVariableType", DynamicVariableTypes.JSON));
        // The second argument of the create call is the editor options object, which arrives as a
        // JsonElement.
        var options = (JsonElement)JSInterop.VerifyInvoke("blazorMonaco.editor.create").Arguments[1];
        Assert.Equal(("json", "on"), (options.GetProperty("language").GetString(), options.GetProperty("quickSuggestions").GetProperty("strings").GetString()));

        // The provider of silver-editor.js, where the word holds the '$' (JSON) and where it follows it (STRING).
        const string script = """
            global.window = global; let provider;
            global.monaco = { languages: { getLanguages: () => [], register() {}, CompletionItemKind: {},
                registerCompletionItemProvider: (id, p) => (provider = p, { dispose() {} }) } };
            require(process.argv[1]);
            fillSuggestion([{ name: 'User name', insertText: 'SilverSession.UserName' }], 'JSON');
            const at = (line, word, startColumn) => provider.provideCompletionItems(
                { getLineContent: () => line, getWordUntilPosition: () => ({ word, startColumn, endColumn: line.length + 1 }) },
                { lineNumber: 1, column: line.length + 1 }).suggestions[0];
            console.log(JSON.stringify([at('{"a": "$Us', '$Us', 8), at('Hi $Us', 'Us', 5)].map(s => [s.range.startColumn, s.filterText, s.insertText])));
            """;
        // Needs a node executable on the PATH. With -e, process.argv[1] is the first argument
        // after the script, here the path of silver-editor.js.
        var node = Process.Start(new ProcessStartInfo("node") { ArgumentList = { "-e", script, Path.Combine(AppContext.BaseDirectory, "silver-editor.js") }, RedirectStandardOutput = true });
        string suggestions = node.StandardOutput.ReadToEnd().Trim();
        node.WaitForExit();

        // In the JSON case the word "$Us" starts at column 8, and the range starts there too,
        // taking in the '$'. In 'Hi $Us' the word "Us" starts at column 5, and the range starts at
        // 4, so the '$' is replaced as well. The filter text carries the '$' in both cases.
        Assert.Equal("""[[8,"$User name","SilverSession.UserName"],[4,"$User name","SilverSession.UserName"]]""", suggestions);
    }

    [Fact]
    public void ParameterRow_TypeMenuSwitchesValueEditorAndRemoveIsRaised()
    {
        var parameter = new SilverParameter { Name = "Phone", ParameterType = SilverParameterType.Constant, Value = "x" };
        SilverParameter removed = null;
        var cut = RenderWithSolution<ParameterRowComponent>(p => p
            .Add(x => x.Parameter, parameter)
            .Add(x => x.BSE, Solution.BusinessEntities[0])
            .Add(x => x.OnRemove, v => removed = v));
        // A constant parameter is edited in a plain textbox that shows its current value.
        Assert.Equal("x", cut.Find(".parameter-value-container input.e-textbox").GetAttribute("value"));

        Assert.Equal(new[] { "DynamicVariable", "BusinessEntity", "Security", "Constant" }, TypeMenu(cut));
        // Choosing a type changes the passed SilverParameter object itself, not a copy held by the
        // component.
        cut.Find("li#Security").Click();
        Assert.Equal(SilverParameterType.Security, parameter.ParameterType);
        cut.Find(".parameter-value-container button.e-ddl-value").Click();
        // The security value dropdown lists the mapping names of the session's security
        // properties.
        Assert.Equal(new[] { "UserId" }, cut.FindAll("li.e-list-item").Select(li => li.TextContent.Trim()));

        // The icon sits inside its button, so the click goes to the parent element.
        cut.Find("button .fa-times").ParentElement.Click();
        Assert.Same(parameter, removed);
    }

    [Theory] // a security value is kept while there are no security properties to check it against
    [InlineData(false)]
    [InlineData(true)]
    public void SecurityDropdown_KeepsTheValueWithoutSecurityProperties(bool signedIn)
    {
        // Covers both no session and a session with no security properties; neither may clear the
        // bound value.
        Users.SignIn(signedIn ? new SilverUserSession() : null);
        var cut = RenderWithSolution<SecurityPropertiesDropdown>(p => p.Add(x => x.Value, "UserId"));
        Assert.Equal("UserId", cut.Instance.Value);
    }

    [Fact] // the type menu offers what is available and allowed
    public void ParameterValueSelector_TypeMenuLimitedByAvailableAndAllowed()
    {
        var cut = RenderWithSolution<ParameterValueSelector>(p => p
            .Add(x => x.Parameter, new SilverParameter { ParameterType = SilverParameterType.Constant })
            .Add(x => x.BusinessEntityEditModel, Solution.BusinessEntities[0])
            .Add(x => x.BusinessEntityList, new List<string> { "Customer" })
            .Add(x => x.AllowedParameterTypes, new[] { SilverParameterType.BusinessEntityList, SilverParameterType.SbelList, SilverParameterType.Constant }));

        // The menu holds only types that are both available and allowed. SbelList is allowed but
        // not offered here, and types such as Security or Property are left out because they are
        // not in the allowed list.
        Assert.Equal(new[] { "BusinessEntityList", "Constant" }, TypeMenu(cut));
    }

    [Theory] // a row warns when its property may be null
    [InlineData("Phone", true)]
    [InlineData("Name", false)]
    public void ParameterRow_WarnsAboutNotRequiredProperty(string property, bool warned)
    {
        var cut = RenderWithSolution<ParameterRowComponent>(p => p
            .Add(x => x.Parameter, new SilverParameter { ParameterType = SilverParameterType.Property, Value = property })
            .Add(x => x.BSE, Solution.BusinessEntities[0]));

        // Per these cases, a Phone property value gets the null warning and a Name value does not.
        Assert.Equal(warned, cut.Markup.Contains("Possible null value (Property is not required)"));
    }

    [Theory]
    [InlineData("BusinessEntity", "Customer", "BusinessEntityProperty:Customer.Phone")]
    [InlineData("External User", null, "SilverSession.Phone")]
    public void GenerateParameter_ReturnsEntityPropertyOrSessionProperty(string source, string entity, string expected)
    {
        string generated = null;
        var cut = RenderWithSolution<GenerateParameterComponent>(p => p
            .Add(x => x.ParameterName, "@CustomerPhone")
            .Add(x => x.GeneratedParameter, v => generated = v));
        // The search icon opens the generator dialog.
        cut.Find("button .fa-search").ParentElement.Click();
        cut.FindAll(".btn-group button").First(b => b.TextContent == source).Click();
        // The External User source has no entity to choose, so the property dropdown is used
        // directly.
        if (entity != null)
        {
            Choose(cut.FindComponent<BusinessEntityDropDownComponent>(), entity);
        }

        // WaitForAssertion retries the whole pick until the property dropdown has rendered and
        // Phone can be chosen.
        cut.WaitForAssertion(() => Choose(cut.FindComponent<BusinessEntityPropertyDropDown>(), "Phone"));
        cut.FindAll("button.btn-primary").First(b => b.TextContent.StartsWith("Generate")).Click();

        // An entity property comes back as "BusinessEntityProperty:Customer.Phone"; a session
        // property comes back as "SilverSession.Phone".
        Assert.Equal(expected, generated);
        // Generating closes the dialog.
        Assert.Empty(cut.FindAll(".e-dialog"));
    }
}
