/*
 * Tests the custom style editor through its Monaco code editor, and the CSS service on its own.
 * The editor test feeds faulty CSS in over JS interop, waits for the error list, then clicks save,
 * cancel and the SCSS type button; the other tests call the service's CSS syntax check and SCSS
 * compile directly.
 */
using BlazorMonaco.Editor;
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Components.General.UiEditor;
using Silver.Core;
using Silver.Models;
using Silver.Services;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The custom CSS/SCSS style editor and the CSS service it checks with.</summary>
public class CustomStylingTests : EditorTest
{
    /// <summary>
    /// Resolved from the base context, where it is registered as a singleton.
    /// </summary>
    private ICssService Css => Services.GetRequiredService<ICssService>();

    [Fact]
    public async Task Editor_ListsCssErrorsAndRaisesSaveAndCancel()
    {
        var model = new CustomStylingModel { Name = "Brand", StylingType = CustomStylingType.Css };
        CustomStylingModel saved = null;
        bool cancelled = false;
        var cut = RenderWithSolution<CustomStylingEditCompnent>(p => p
            .Add(x => x.CustomStyleEditModel, model)
            .Add(x => x.OnSave, m => saved = m)
            .Add(x => x.OnCancel, () => cancelled = true));
        Assert.Contains("Compiled successfully!", cut.Markup);

        // The Monaco editor reads its text through this JS call, so every getValue is answered
        // with faulty CSS; raising the content-change event makes the component read that text and
        // validate it.
        JSInterop.Setup<string>("blazorMonaco.editor.getValue", _ => true).SetResult("color: ;{");
        var editor = cut.FindComponent<StandaloneCodeEditor>().Instance;
        await cut.InvokeAsync(() => editor.EventCallback("OnDidChangeModelContent", "{}"));

        // Validation can finish after the event returns, so the test waits up to three seconds for
        // the error items.
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("li.text-danger")), TimeSpan.FromSeconds(3));
        cut.Find("button.btn-primary").Click();
        cut.Find("button.btn-warning").Click();
        Assert.Same(model, saved);
        Assert.True(cancelled);

        // The second button of the type switch selects SCSS and writes it straight into the model.
        cut.FindAll(".type-container button")[1].Click();
        Assert.Equal(CustomStylingType.Scss, model.StylingType);
    }

    /// <summary>
    /// A non-empty error list counts as faulty. The cases cover a missing value, a missing colon, a
    /// missing selector, an extra closing brace and an unclosed string, while bare declarations
    /// with no selector pass.
    /// </summary>
    [Theory] // CSS syntax
    [InlineData("color: ;{", true)]
    [InlineData(".a { color red; }", true)]
    [InlineData("{ color: red; }", true)]
    [InlineData(".a { color: red; } }", true)]
    [InlineData(".a { color: \"red }", true)]
    [InlineData("color: red; background: teal", false)]
    [InlineData(".title { color: red; }", false)]
    public void ValidateCssSyntax_ListsErrorsOnlyForFaultyCss(string css, bool faulty)
        => Assert.Equal(faulty, Css.ValidateCssSyntax(css).Count > 0);

    [Fact] // SCSS compiled by sass
    public void ValidateScss_CompilesOrReportsTheError()
    {
        var ok = Css.ValidateScss("$c: red; a { color: $c; }");
        var bad = Css.ValidateScss("a { color: ; ");

        // Result carries success or failure; on success MainMessage holds the compiled CSS with
        // the variable substituted, and on failure it holds the error text naming the line.
        Assert.Equal(SilverActionResult.SilverActionsResults.Success, ok.Result);
        Assert.Contains("color: red", ok.MainMessage);
        Assert.Equal(SilverActionResult.SilverActionsResults.Failure, bad.Result);
        Assert.Contains("line 1", bad.MainMessage);
    }
}
