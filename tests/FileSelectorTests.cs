/*
 * Lays out a throwaway folder tree on disk, points the solution's directory list at it, and then
 * drives the rendered file selector popup with clicks and typing. It checks the folder tree, file
 * list, search, folder navigation, the paths handed back and the empty-selection messages. The
 * constructor builds the tree before each test and Dispose deletes it, so every test starts from
 * two files, one sub-folder and one PDF inside that sub-folder. The Archive entry names a folder
 * that is never created, and the first test expects only Documents in the left tree.
 */
using Silver.Blazor.Editor.Components.General.FileManagement;
using Silver.Configuration;
using static Silver.Blazor.Editor.Components.General.FileManagement.FileSelectorComponent;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The file selector dialog over the solution's directories, laid out in a temporary folder.</summary>
public class FileSelectorTests : EditorTest
{
    /// <summary>
    /// A new GUID per test-class instance gives each test its own folder, so tests cannot see each
    /// other's files; the "N" format is 32 hex digits with no hyphens.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "file-selector-" + Guid.NewGuid().ToString("N"));

    public FileSelectorTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "Documents", "Invoices"));
        File.WriteAllText(Path.Combine(root, "Documents", "a.txt"), "a");
        File.WriteAllText(Path.Combine(root, "Documents", "b.pdf"), "b");
        File.WriteAllText(Path.Combine(root, "Documents", "Invoices", "march.pdf"), "m");
        // Replacing the whole list leaves exactly these two entries, whatever the solution held
        // before.
        Solution.Configuration.DirectoryManagement.Directories = new List<SolutionDirectory>
        {
            new() { DirectoryName = "Documents", Path = Path.Combine(root, "Documents") },
            new() { DirectoryName = "Archive", Path = Path.Combine(root, "Archive") }, // not on disk
        };
    }

    protected override void Dispose(bool disposing)
    {
        // Directory.Delete throws when the folder is missing, hence the check; the recursive flag
        // removes the files and the Invoices sub-folder with it.
        if (Directory.Exists(root))
            Directory.Delete(root, true);
        base.Dispose(disposing);
    }

    /// <summary>
    /// The popup is rendered already open. The callback may be null because selected is invoked
    /// through ?., so tests that don't read the result can omit it.
    /// </summary>
    private IRenderedComponent<FileSelectorComponent> Show(FileSelectionMode mode, Action<List<string>> selected = null)
        => RenderWithSolution<FileSelectorComponent>(p => p.Add(x => x.ShowPopup, true).Add(x => x.SelectionMode, mode)
            .Add(x => x.OnFilesSelect, v => selected?.Invoke(v)));

    /// <summary>
    /// Sorting the trimmed texts makes the assertions independent of the order in which the
    /// component renders its items.
    /// </summary>
    private static List<string> Texts(IRenderedComponent<FileSelectorComponent> cut, string css)
        => cut.FindAll(css).Select(x => x.TextContent.Trim()).OrderBy(x => x).ToList();

    [Fact]
    public void FileSelector_BrowsesTheSolutionDirectories_AndReturnsShortenedPaths()
    {
        List<string> selected = null;
        var cut = Show(FileSelectionMode.Single, v => selected = v);
        // Until a directory is clicked, the right pane only shows its empty message.
        Assert.Equal(new[] { "Documents" }, Texts(cut, ".file-selector-left li"));
        Assert.Contains("There is no file", cut.Find(".file-selector-right").TextContent);

        // Clicking Documents expands it in the tree and fills the right pane: Invoices as a
        // folder, a.txt and b.pdf as files.
        cut.Find(".file-selector-left li").Click();
        Assert.Equal(new[] { "Documents", "Invoices" }, Texts(cut, ".file-selector-left li"));
        Assert.Equal(new[] { "Invoices" }, Texts(cut, ".directory-label"));
        Assert.Equal(new[] { "a.txt", "b.pdf" }, Texts(cut, ".file-label"));
        // The search bar shows the path of the folder now open, here just the directory name.
        Assert.Equal("Documents", cut.Find(".search-bar input").GetAttribute("value"));

        // A double-click on the folder icon opens Invoices; the back button returns to its
        // parent's listing.
        cut.Find(".directory-icon").DoubleClick();
        Assert.Equal(new[] { "march.pdf" }, Texts(cut, ".file-label"));
        cut.Find(".back-btn button").Click();
        Assert.Equal(new[] { "a.txt", "b.pdf" }, Texts(cut, ".file-label"));

        cut.FindAll(".file-container").First(x => x.TextContent.Contains("b.pdf")).Click();
        cut.FindAll("button").Single(x => x.TextContent == "Select").Click();
        // The returned path starts at the solution directory's name, for example Documents/b.pdf,
        // not the absolute path under the temporary folder.
        Assert.Equal(new[] { Path.Combine("Documents", "b.pdf") }, selected);
        // A successful Select closes the dialog.
        Assert.Empty(cut.FindAll(".e-dialog"));
    }

    [Fact] // the search keeps the sub-folders and files whose names match
    public void FileSelector_SearchFiltersFoldersAndFiles()
    {
        var cut = Show(FileSelectionMode.Multiple);
        cut.Find(".file-selector-left li").Click();
        // The match ignores case: "PDF" keeps b.pdf and drops a.txt and the Invoices folder.
        cut.Find(".file-selector-right input").Input("PDF");
        Assert.Equal(new[] { "b.pdf" }, Texts(cut, ".file-label"));
        Assert.Empty(cut.FindAll(".directory-label"));
        // "inv" keeps the Invoices folder and drops both files of the current folder.
        cut.Find(".file-selector-right input").Input("inv");
        Assert.Equal(new[] { "Invoices" }, Texts(cut, ".directory-label"));
        Assert.Empty(cut.FindAll(".file-label"));
    }

    [Theory] // selecting with nothing chosen tells the user
    [InlineData(FileSelectionMode.Single, "There is no file selected")]
    [InlineData(FileSelectionMode.Multiple, "There is no files selected")]
    [InlineData(FileSelectionMode.Folder, "There is no directory selected")]
    public void FileSelector_SelectWithNothingChosen_ShowsTheMessage(FileSelectionMode mode, string message)
    {
        List<string> selected = null;
        var cut = Show(mode, v => selected = v);
        cut.FindAll("button").Single(x => x.TextContent == "Select").Click();
        // The message is prefixed with "* ", and the callback is not invoked, so selected stays
        // null.
        Assert.Equal("* " + message, cut.Find(".selec-footer .text-danger").TextContent);
        Assert.Null(selected);
    }
}
