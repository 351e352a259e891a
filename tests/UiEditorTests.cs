/*
 * The style-editing inputs and a few small general components are rendered and their inner
 * controls driven. The tests then check the model objects edited in place, the values raised, the
 * generated CSS and the JS interop calls. Bordering and Spacing objects are changed directly by
 * the inputs. The knob is checked for its range and both input modes, and the icon picker for
 * search, category filtering and picking a variant.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.General.IconPicker;
using Silver.Blazor.Editor.Components.General.UiEditor;
using Silver.Models.Template;

namespace Silver.Blazor.Editor.Tests;

/// <summary>Borders, knob, sizing and spacing, tooltips, icon picker and the under-development banner.</summary>
public class UiEditorTests : EditorTest
{
    /// <summary>
    /// The first numeric textbox of the sizing input is committed with Change, which is the event
    /// the inputs raise on.
    /// </summary>
    private static void SetNumber(IRenderedComponent<SizingInput> sizing, string value)
        => sizing.Find("input.e-numerictextbox").Change(value);

    /// <summary>
    /// Pick opens a dropdown by its value button and clicks the item whose trimmed text matches
    /// exactly.
    /// </summary>
    private static void Pick<T>(IRenderedComponent<T> component, string text) where T : IComponent
    {
        component.Find("button.e-ddl-value").Click();
        component.FindAll("li.e-list-item").First(li => li.TextContent.Trim() == text).Click();
    }

    [Fact]
    public void BorderingInput_PreviewFollowsSidesStyleColourAndRadius()
    {
        var bordering = new Bordering();
        Bordering raised = null;
        var cut = RenderWithSolution<BorderingInput>(p => p
            .Add(x => x.Bordering, bordering)
            .Add(x => x.BorderingChanged, b => raised = b));

        // The first sizing input, the first style dropdown, the colour input and the first knob
        // feed the top side and the top-left corner. The values 3, the second style, #ff0000 and
        // 20 yield "border-top: 3px dashed #ff0000;" and "border-top-left-radius: 20px;".
        SetNumber(cut.FindComponents<SizingInput>()[0], "3");
        cut.FindComponents<BorderStyleDropDown>()[0].Find("button.e-ddl-value").Click();
        cut.FindComponents<BorderStyleDropDown>()[0].FindAll("li.e-list-item")[1].Click();
        cut.Find("input[type=color]").Change("#ff0000");
        cut.FindComponents<KnobComponent>()[0].Find("input.knob").Input("20");

        // BorderingChanged hands back the same object that was passed in, so every edit lands in
        // it.
        Assert.Same(bordering, raised);
        // The preview is the div whose inline style contains aspect-ratio.
        var preview = cut.Find("div[style*=aspect-ratio]").GetAttribute("style");
        Assert.Contains("border-top: 3px dashed #ff0000;", preview);
        Assert.Contains("border-top-left-radius: 20px;", preview);
    }

    [Fact] // a width or radius for all sides replaces the sides
    public void Bordering_AllAndRadiusReplaceSidesAndCorners()
    {
        var bordering = new Bordering();
        bordering.Top.Value = 2;
        bordering.RadiusLT.Value = 4;
        bordering.All.Value = 1;
        bordering.All.Type = "em";
        bordering.All.Color = "#000";
        bordering.Radius.Value = 50;
        bordering.Radius.Type = "%";

        // All at 1em and Radius at 50% win over Top at 2 and RadiusLT at 4. The line style falls
        // back to solid when no style is set.
        Assert.Equal("border: 1em solid #000; border-radius: 50%;", bordering.GetStyleString());
    }

    [Fact]
    public void Knob_RangeAndNumberBoxRaiseValue()
    {
        var values = new List<decimal>();
        var cut = RenderWithSolution<KnobComponent>(p => p
            .Add(x => x.Value, 10m)
            .Add(x => x.ValueChanged, v => values.Add(v)));
        var knob = cut.Find("input.knob");
        // The range input runs from 0 to 160 in steps of 5. On render, its element id is the only
        // argument passed to silverEditor.watchKnobRolling.
        Assert.Equal(("0", "160", "5"), (knob.GetAttribute("min"), knob.GetAttribute("max"), knob.GetAttribute("step")));
        Assert.Equal(knob.Id, JSInterop.VerifyInvoke("silverEditor.watchKnobRolling").Arguments.Single());

        knob.Input("45");
        // A double-click hides the range input and shows the number box. The range raised 45 on
        // Input, and the box raises 30 on Change.
        cut.Find("input.knob").DoubleClick();
        Assert.Contains("d-none", cut.Find("input.knob").ClassName);
        cut.Find("input.e-numerictextbox").Change("30");

        Assert.Equal(new[] { 45m, 30m }, values);
    }

    [Fact] // a number box that holds no number hands nothing on
    public void Knob_NumberBoxIgnoresTextThatIsNoNumber()
    {
        var values = new List<decimal>();
        var cut = RenderWithSolution<KnobComponent>(p => p.Add(x => x.Value, 10m).Add(x => x.ValueChanged, v => values.Add(v)));
        cut.Find("input.knob").DoubleClick();

        // Neither empty text nor "ab" raises a value; only 60 does.
        cut.Find("input.e-numerictextbox").Input("");
        cut.Find("input.e-numerictextbox").Input("ab");
        cut.Find("input.e-numerictextbox").Input("60");

        Assert.Equal(new[] { 60m }, values);
    }

    [Fact]
    public void SpacingInput_SideChangesRaiseAndAllDisablesSides()
    {
        var spacing = new Spacing();
        int raised = 0;
        var cut = RenderWithSolution<SpacingInput>(p => p
            .Add(x => x.Spacing, spacing)
            .Add(x => x.SpacingChanged, _ => raised++));
        var sides = cut.FindComponents<SizingInput>();

        // Index 2 is the all-sides input, since its 5 lands in spacing.All. Each of the three
        // edits raises SpacingChanged once, and setting All disables the top side's box.
        SetNumber(sides[0], "8");
        Pick(sides[0], "%");
        SetNumber(sides[2], "5");

        Assert.Equal((8m, "%", 5m), (spacing.Top.Value, spacing.Top.Type, spacing.All.Value));
        Assert.Equal(3, raised);
        Assert.True(cut.FindComponents<SizingInput>()[0].Find("input.e-numerictextbox").HasAttribute("disabled"));
    }

    [Fact] // a grid track with an auto unit has no value
    public void SizingInput_GridAutoUnitHidesValue()
    {
        // The auto unit hides the number box entirely, and picking fr brings it back while writing
        // the unit into the model.
        var sizing = new Sizing { Type = "auto" };
        var cut = RenderWithSolution<SizingInput>(p => p
            .Add(x => x.Sizing, sizing)
            .Add(x => x.IsGridSizing, true));
        Assert.Empty(cut.FindAll("input.e-numerictextbox"));

        Pick(cut, "fr");

        Assert.Equal("fr", sizing.Type);
        Assert.Single(cut.FindAll("input.e-numerictextbox"));
    }

    [Fact]
    public void Tooltips_ShowTextAndNotificationOnlyWhenShown()
    {
        var tooltip = RenderWithSolution<TooltipComponent>(p => p
            .Add(x => x.Text, "Help")
            .AddChildContent("<b>child</b>"));
        Assert.Equal("Help", tooltip.Find("span.tooltip-span").TextContent);
        Assert.Equal("child", tooltip.Find("b").TextContent);

        var note = RenderWithSolution<NotificationTooltipComponent>(p => p.Add(x => x.Text, "Copied"));
        // The notification tooltip renders no text until Show is set to true.
        Assert.Empty(note.FindAll("span.tooltip-span"));
        note.Render(p => p.Add(x => x.Show, true));
        Assert.Equal("Copied", note.Find("span.tooltip-span").TextContent);
    }

    [Fact]
    public void IconPicker_SearchFilterAndPickVariant()
    {
        string picked = null;
        var cut = RenderWithSolution<IconPicker>(p => p.Add(x => x.IconPicked, v => picked = v));
        // The picker dialog is opened through the button holding the eye-dropper icon, and
        // unfiltered it lists more than 40 icons.
        cut.Find("button .fa-eye-dropper").ParentElement.Click();
        int all = cut.FindAll(".icon-card").Count;
        Assert.True(all > 40);

        cut.Find(".e-dialog input.e-textbox").Input("alarm");
        // "alarm" yields the bell icon in its solid and regular variants, so the search matches
        // terms beyond the class name.
        Assert.Equal(new[] { "fas fa-bell", "far fa-bell" }, cut.FindAll(".icon-card i").Select(i => i.Id));

        cut.Find(".e-dialog input.e-textbox").Input("");
        // Once the search is cleared, the Brands category leaves only icons whose id starts with
        // "fab ".
        Pick(cut.FindComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<string, string>>(), "Brands");
        Assert.All(cut.FindAll(".icon-card i"), i => Assert.StartsWith("fab ", i.Id));

        // The first card is picked and its name clicked, which copies the name through JS.
        // Clicking the fa-lg text-danger variant then raises the class string including those
        // modifiers and closes the dialog. WaitForAssertion lets that raise finish.
        cut.FindAll(".icon-card")[0].Click();
        cut.Find(".picked-icon-container strong").Click();
        JSInterop.VerifyInvoke("silverEditor.copyToClipboard");
        cut.Find("i.fa-lg.text-danger").ParentElement.Click();

        cut.WaitForAssertion(() => Assert.Equal("fab fa-github fa-lg text-danger", picked));
        Assert.Empty(cut.FindAll(".e-dialog"));
    }

    [Fact]
    public void UnderDevelopment_ShowsBanner()
        => Assert.Contains("Under Development!", RenderWithSolution<UnderDevelopment>().Markup);
}
