/*
 * Tests the small field editors, each rendered with the sample solution and driven through clicks,
 * inputs and checkbox changes. The format editor previews a mask, copies samples over JS interop
 * with a toast, and counts the formats used in the solution. The file-extension and rich-text tool
 * popups appear only for suitable properties and return the ticked choices on Apply. Further tests
 * cover the unsaved-changes banner, the button-style preview, the inline CSS preview and a
 * searchable table viewer.
 */
using System.Data;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Components.General;
using Silver.Models.EditModel;
using Silver.Models.SilverModels;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The small editors of a field: format, file extensions, rich-text tools, unsaved changes, button style, inline CSS and a table viewer.</summary>
public class FieldEditorTests : EditorTest
{
    /// <summary>
    /// Finds a property by name on the sample's first business entity.
    /// </summary>
    private Property CustomerProperty(string name) => Solution.BusinessEntities[0].GetBaseProperty(name);

    [Fact]
    public void FormatEditor_PreviewsTheMask_CopiesASample_AndAppliesTheFormat()
    {
        string applied = null;
        RenderFragment toast = null;
        // Captures the content passed to the toast service, so the test can render it and read its
        // text.
        Services.GetRequiredService<IToastService>().OnShow += (_, message, _) => toast = message;
        var cut = RenderWithSolution<FormatEditor>(p => p.Add(x => x.Format, "(999) 000-0000").Add(x => x.OnValueChange, v => applied = v));

        cut.Find("button.format").Click();
        // Each 9 and 0 in the mask shows as an underscore placeholder in the preview, so (999)
        // 000-0000 appears as (___) ___-____.
        Assert.Equal("(___) ___-____", cut.Find("input.e-maskedtextbox").GetAttribute("value"));
        // The second table holds sample masks; the second cell of a row is the mask that row's
        // button copies.
        var sample = cut.FindAll("tbody")[1].QuerySelector("tr");
        string mask = sample.QuerySelectorAll("td")[1].TextContent.Trim();
        cut.FindAll("tbody")[1].QuerySelector("tr button").Click();
        // The copy goes through the silverEditor.copyToClipboard JS call, with the mask as its
        // first argument.
        Assert.Equal(mask, JSInterop.Invocations["silverEditor.copyToClipboard"].Single().Arguments[0]);
        Assert.Contains($"{mask} is copied to clipboard!", Render(toast).Markup);

        // Changing the format text updates the preview at once; Apply then passes the new format
        // out and closes the dialog.
        cut.Find("input.e-textbox").Change("00000");
        Assert.Equal("_____", cut.Find("input.e-maskedtextbox").GetAttribute("value"));
        cut.FindAll(".e-footer-content button").Single(b => b.TextContent == "Apply").Click();
        Assert.Equal("00000", applied);
        Assert.Empty(cut.FindAll(".e-dialog"));
    }

    [Fact] // the formats used in the solution, each with how often
    public void FormatEditor_CountsTheFormatsInUse()
    {
        // After this change 00000 is counted as used twice in the first table.
        Solution.BusinessEntities[1].BaseEntity[0].Property[0].Format = "00000";
        var cut = RenderWithSolution<FormatEditor>();
        cut.Find("button.format").Click();

        // Each row's text is split on whitespace and rejoined with single spaces, so spacing in
        // the markup does not matter; the expected list keeps the table's row order.
        var used = cut.FindAll("tbody")[0].QuerySelectorAll("tr")
            .Select(r => r.TextContent.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).Select(w => string.Join(" ", w)).ToList();
        Assert.Equal(new[] { "(999) 000-0000 1 times used", "00/00/0000 1 times used", "00000 2 times used", "#,##0.00 1 times used" }, used);
    }

    [Fact]
    public void FileExtensionSelector_GroupsWithIcons_Searches_AndReturnsTheCheckedExtensions()
    {
        string applied = null;
        // For the Name property the extension icon is hidden with d-none; for Photo it is shown.
        Assert.Contains("d-none", RenderWithSolution<FileExtensionSelectorComponent>(p => p.Add(x => x.Property, CustomerProperty("Name")))
            .Find("div[title='File extension']").ClassName);
        var cut = RenderWithSolution<FileExtensionSelectorComponent>(p => p.Add(x => x.Property, CustomerProperty("Photo"))
            .Add(x => x.SelectedExtension, ".pdf, .png").Add(x => x.OnExtensionselectApply, v => applied = v));
        Assert.Equal("icon-container", cut.Find("div[title='File extension']").ClassName);

        // The popup groups extensions under headers with an icon; the first group shown is Text
        // file.
        cut.Find(".icon-button").Click();
        Assert.Equal("Text file", cut.Find(".extension-container-header strong").TextContent);
        Assert.Equal("_content/Silver.Blazor/RichTextEditorIcons/text.png", cut.Find(".extension-container-header img").GetAttribute("src"));
        // The starting value .pdf, .png is parsed so that .png starts ticked; these clicks tick
        // .txt and untick .png.
        cut.FindAll(".extension-container").First(x => x.TextContent.Contains(".txt")).Click(); // checks .txt
        cut.FindAll(".extension-container").First(x => x.TextContent.Contains(".png")).Click(); // unchecks .png

        // The search matches descriptions as well as extensions: document format leaves only .pdf,
        // and the header shown still has the text.png icon.
        cut.Find(".search-container input").Input("document format");
        cut.Find(".search-container form").Submit();
        Assert.Equal(".pdf", cut.Find(".extension-container .e-label").TextContent);
        Assert.Single(cut.FindAll(".extension-container"));
        Assert.Equal("_content/Silver.Blazor/RichTextEditorIcons/text.png", cut.Find(".extension-container-header img").GetAttribute("src"));

        // Apply returns the ticked extensions joined by commas without spaces, here .pdf and .txt.
        cut.Find(".btn-container button").Click();
        Assert.Equal(".pdf,.txt", applied);
    }

    [Fact]
    public void RichTextToolbar_FillsTheDefaultTools_AndAppliesTheChosenOnes()
    {
        var notes = CustomerProperty("Notes");
        // The tools popup is hidden for Name and shown for Notes.
        Assert.Contains("d-none", RenderWithSolution<RichTextEditorToolbarPopupComponent>(p => p.Add(x => x.Property, CustomerProperty("Name")))
            .Find("div[title='Rich text tools']").ClassName);
        List<string> applied = null, tools = new() { "Undo" };
        var cut = RenderWithSolution<RichTextEditorToolbarPopupComponent>(p => p.Add(x => x.Property, notes)
            .Add(x => x.SelectedTools, tools).Add(x => x.OnSelectedToolsApply, v => applied = v));

        Assert.Equal("icon-container", cut.Find("div[title='Rich text tools']").ClassName);
        // Rendering fills the Notes property's tool list with its defaults, which the test expects
        // to be FontSize, Print and UpperCase.
        Assert.Equal(new[] { "FontSize", "Print", "UpperCase" }, notes.Input.RichTextEditorTools);
        cut.Find(".icon-button").Click();
        // Ticking Redo and then cancelling leaves the bound list as it was.
        cut.FindAll("tbody tr")[1].QuerySelector("input").Change(true);
        cut.FindAll(".e-footer-content button").Single(b => b.TextContent == "Cancel").Click();
        Assert.Equal(new[] { "Undo" }, tools); // Cancel discards the ticks

        cut.Find(".icon-button").Click();
        var rows = cut.FindAll("tbody tr");
        // Reopening shows the bound state again: Redo unticked and Undo ticked, as in
        // SelectedTools.
        Assert.False(rows[1].QuerySelector("input").HasAttribute("checked"));
        Assert.Equal("Undo", rows[0].QuerySelector(".e-label").TextContent);
        Assert.True(rows[0].QuerySelector("input").HasAttribute("checked"));
        rows[1].QuerySelector("input").Change(true); // Redo
        rows[0].QuerySelector("input").Change(false); // Undo
        // Apply returns only what is ticked at that moment, here Redo alone.
        cut.FindAll(".e-footer-content button").Single(b => b.TextContent == "Apply").Click();
        Assert.Equal(new[] { "Redo" }, applied);
    }

    [Fact]
    public void ApplyDiscard_ShowsUnsavedChangesOnceTheModelChanges()
    {
        var customer = Solution.BusinessEntities[0];
        // Nothing renders until the model changes; a rename run on the renderer's dispatcher then
        // shows the banner and a Discard button.
        var cut = RenderWithSolution<ApplyDiscardComponent>(p => p.Add(x => x.IBaseEditModel, customer));
        Assert.Equal("", cut.Markup.Trim());

        cut.InvokeAsync(() => customer.Name = "Client");
        Assert.Contains("UnSaved Changes!", cut.Markup);
        Assert.Equal("Discard", cut.Find("button").TextContent);
    }

    [Fact]
    public void ButtonStyle_PreviewFollowsTheSwitchesIconClassAndText()
    {
        var style = new SilverButtonStyle { Icon = "fas fa-save", ButtonClass = "btn", ButtonText = "Save" };
        var cut = RenderWithSolution<ButtonStyleComponent>(p => p.Add(x => x.ButtonStyle, style).Add(x => x.CustomText, true));
        // Found again on each use, since every change re-renders the preview button.
        var preview = () => cut.Find("tbody > tr:last-child button");
        var order = () => preview().Children.Select(x => x.LocalName);
        // With CustomText set, the preview starts as text then icon, and the second switch puts
        // the icon first.
        Assert.Equal(new[] { "span", "i" }, order());

        var switches = cut.FindAll("input[role=switch]");
        switches[1].Change(true); // icon first
        Assert.Equal(new[] { "i", "span" }, order());
        // The second and third text boxes set the button class and its text, and the preview takes
        // them on input.
        cut.FindAll("input.e-textbox")[1].Input("btn btn-success");
        cut.FindAll("input.e-textbox")[2].Input("Store");
        Assert.Equal("btn btn-success", preview().ClassName);
        Assert.Equal("Store", preview().QuerySelector("span").TextContent);
        // The first switch shows the icon alone and drops the text span.
        cut.FindAll("input[role=switch]")[0].Change(true); // icon only
        Assert.Null(preview().QuerySelector("span"));
        Assert.Equal("fas fa-save", preview().QuerySelector("i").ClassName);
    }

    [Fact]
    public void CssStyleEditor_TypedStyleReachesThePreviewAndIsRaised()
    {
        string raised = null;
        var cut = RenderWithSolution<CssStyleEditor>(p => p.Add(x => x.ValueChanged, v => raised = v));
        cut.Find("input").Input("color:red;");
        Assert.Equal("color:red;", raised);
        // The typed style is appended after the preview's fixed height and width, and the typed
        // text is raised unchanged.
        Assert.Equal("height:80%;width:50px;color:red;", cut.Find(".d-flex > div").GetAttribute("style"));
    }

    [Fact]
    public void DataTableViewer_ShowsColumnsAndRows_AndSearchKeepsMatchingRows()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("City");
        table.Rows.Add("Ada", "Berlin");
        table.Rows.Add("Bob", "Paris");
        table.Rows.Add("Cleo", "Bern");
        var cut = RenderWithSolution<DataTableViewer>(p => p.Add(x => x.DataTable, table));

        Assert.Equal(new[] { "Name", "City" }, cut.FindAll("th").Select(x => x.TextContent));
        Assert.Equal(3, cut.FindAll("tbody tr").Count);
        // The search ignores case and matches any column: BER keeps Berlin and Bern and drops
        // Paris.
        cut.Find("input").Input("BER");
        Assert.Equal(new[] { "Ada", "Cleo" }, cut.FindAll("tbody tr td:first-child").Select(x => x.TextContent));
    }
}
