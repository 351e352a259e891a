/*
 * Shows a modal dialog for picking one file, several files or a directory under a set of root
 * directories, and builds its whole render tree in code. The roots come from the solution's
 * directory configuration, or from a fixed list of drive letters in directory management mode, and
 * only roots accepted by fileService.CheckRootDirectory are kept. A FileManagerShareState, taken
 * from the parent or created here when none is given, is passed down as a named cascading value.
 * Its directory-select events update the selected directory and the path box. Pressing Select
 * turns each collected full path into root-name form, hands the list to OnFilesSelect, then resets
 * and closes the dialog.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Core;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Layouts;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;



namespace Silver.Blazor.Editor.Components.General.FileManagement;
public class FileSelectorComponent : SilverSolutionComponentBase, IDisposable
{
    #region parameters
    /// <summary>
    /// Receives the selected paths in shortened form, as produced by GetShrinkedPath: the root's
    /// display name followed by the rest of the full path.
    /// </summary>
    [Parameter] public EventCallback<List<string>> OnFilesSelect { get; set; }

    /// <summary>
    /// Sets the header text, the error shown when nothing is selected, and the mode flags passed to
    /// DirectoryItem and FileListComponent.
    /// </summary>
    [Parameter] public FileSelectionMode SelectionMode { get; set; }
    [Parameter] public bool IsDirectoryFilter { get; set; }
    /// <summary>
    /// Bound to the dialog's Visible. It is written back through VisibleChanged and set to false by
    /// ClosePopup.
    /// </summary>
    [Parameter] public bool ShowPopup { get; set; }

    [Parameter] public EventCallback<string> OnDirectoryFilterChange { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }

    #endregion

    #region injects
    /// <summary>
    /// When true, the roots are the fixed drive list rather than the solution's configured
    /// directories. It is read only when CreateRootDirectories actually rebuilds the roots.
    /// </summary>
    [Parameter] public bool IsDirectoryManagementMode { get; set; } = false;
    [Inject] private IFileManagementService fileService { get; set; }

    /// <summary>
    /// Cascaded to child components. If the parent passes null, OnInitialized, OnParametersSet and
    /// DoInitials each create a local instance from fileService.
    /// </summary>
    [Parameter] public FileManagerShareState FileManagerShareState { get; set; }


    #endregion

    #region enum
    public enum FileSelectionMode
    {
        Single,
        Multiple,
        Folder
    }
    #endregion

    #region Properties

    /// <summary>
    /// Also acts as a "roots already built" marker: CreateRootDirectories does work only while this
    /// is null, and ClosePopup nulls it to force a rebuild.
    /// </summary>
    private List<string>? RootPaths;
    /// <summary>
    /// Root entries shown in the left pane. Their Name and Path pairs are also used to translate
    /// between full paths and root-name paths.
    /// </summary>
    private List<DirectoryEditModel>? Directories;
    /// <summary>
    /// Set by the shared state's directory-select event. It decides whether the right pane shows a
    /// file list and whether the back button is active.
    /// </summary>
    private DirectoryEditModel? SelectedDirectory;
    /// <summary>
    /// Search text for the right pane's textbox, passed on to FileListComponent. It is cleared by
    /// OnSearchClear and after a successful Select.
    /// </summary>
    private string searchResult = "";
    /// <summary>
    /// Text of the path box, kept in root-name form, for example "Docs\sub".
    /// </summary>
    private string directoryPath = "";
    /// <summary>
    /// Footer message. It is shown only while non-empty, and is cleared by DoInitials and by a
    /// successful Select.
    /// </summary>
    private string error = "";
    private string currentRootPath = "";
    private string directoryFilter = "";
    #endregion

    #region override

    /// <summary>
    /// Nothing is rendered until Solution is available. The sequence numbers are fixed per call
    /// site, as Blazor's diffing expects.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Solution == null)
            return;

        builder.OpenComponent<SfDialog>(0);
        builder.AddComponentParameter(1, "CloseOnEscape", true);
        builder.AddComponentParameter(2, "AllowDragging", true);
        builder.AddComponentParameter(3, "IsModal", true);
        builder.AddComponentParameter(4, "ShowCloseIcon", true);
        builder.AddComponentParameter(5, "EnableResize", false);
        builder.AddComponentParameter(6, "Width", "800px");
        builder.AddComponentParameter(7, "Height", "700px");
        builder.AddComponentParameter(8, "Visible", ShowPopup);
        // Keeps ShowPopup in step when the dialog hides itself, for example on Escape or the close
        // icon.
        builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowPopup = value));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(11);
            dialogBuilder.AddAttribute(12, "Header", (RenderFragment)BuildDialogHeader);
            dialogBuilder.AddAttribute(16, "Content", (RenderFragment)BuildDialogContent);
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogEvents>(91);
            // Routes the dialog's own close event to ClosePopup, so closing by Escape or the icon
            // resets state the same way Select does.
            dialogBuilder.AddComponentParameter(92, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, ClosePopup));
            dialogBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Subscribes before the first render. Repeating the subscription in OnParametersSet is
    /// harmless, because SubscribeToFileManagerShareState returns early for an instance it already
    /// holds.
    /// </summary>
    protected override void OnInitialized()
    {
        // This route was reached directly - probobly in development - let create a dumy state

        if (FileManagerShareState == null)
        {
            FileManagerShareState = new(fileService);
        }

        SubscribeToFileManagerShareState();
    }

    /// <summary>
    /// Runs on every parameter update: it resubscribes if the state instance changed, clears the
    /// error and makes sure the roots exist. The roots are built only once until ClosePopup resets
    /// RootPaths.
    /// </summary>
    protected override void OnParametersSet()
    {
        // This route was reached directly - probobly in development - let create a dumy state

        if (FileManagerShareState == null)
        {
            FileManagerShareState = new(fileService);
        }

        // Subscribe to the initialized state
        SubscribeToFileManagerShareState();

        // Do Initailzes
        DoInitials();
    }
    #endregion

    #region layout

    private void BuildDialogHeader(RenderTreeBuilder builder)
    {
        // Only these three mode values produce a header. Any other value leaves the header empty.
        switch (SelectionMode)
        {
            case FileSelectionMode.Single:
                builder.AddMarkupContent(13, "<div>Select File</div>");
                break;
            case FileSelectionMode.Multiple:
                builder.AddMarkupContent(14, "<div>Select Files</div>");
                break;
            case FileSelectionMode.Folder:
                builder.AddMarkupContent(15, "<div>Select Directory</div>");
                break;
        }
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<FileManagerShareState>>(17);
        // The name must match the Name on the receiving CascadingParameter, as in
        // FileViewerDirectoryListComponent.
        builder.AddComponentParameter(18, "Name", "FileManagerShareState");
        builder.AddComponentParameter(19, "Value", FileManagerShareState);
        builder.AddAttribute(20, "ChildContent", (RenderFragment)BuildSelectorContainer);
        builder.CloseComponent();
    }

    private void BuildSelectorContainer(RenderTreeBuilder builder)
    {
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "file-selector-container");

        // action bar with path box and back button
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "window-action-bar");

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "search-bar");
        builder.OpenComponent<SfTextBox>(27);
        builder.AddComponentParameter(28, "Value", directoryPath);
        builder.AddComponentParameter(29, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, HandlePathChange));
        builder.AddComponentParameter(30, "Placeholder", "Directory Path");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "back-btn");
        builder.AddAttribute(34, "style", "margin-left:auto");
        // The back button is live only when the selected directory has a parent. Otherwise a grey
        // button with no click handler is emitted as plain markup.
        if (SelectedDirectory != null && SelectedDirectory.Parent != null)
        {
            builder.OpenElement(35, "button");
            builder.AddAttribute(36, "class", "btn btn-sm");
            builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, BackBtnClicked));
            builder.AddMarkupContent(38, "<i class=\"fas fa-arrow-left\" style=\"color:#343a40\"></i>");
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(39, "<button class=\"btn btn-sm\"><i class=\"fas fa-arrow-left\" style=\"color:#959595\"></i></button>");
        }
        builder.CloseElement();

        builder.CloseElement();

        // directories on the left, files on the right
        builder.OpenComponent<SfSplitter>(41);
        // Left pane is fixed at 300px and holds the root list; the right pane takes the remaining
        // width and holds the search box and file list.
        builder.AddAttribute(42, "ChildContent", (RenderFragment)(splitterBuilder =>
        {
            splitterBuilder.OpenComponent<SplitterPanes>(43);
            splitterBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(panesBuilder =>
            {
                panesBuilder.OpenComponent<SplitterPane>(45);
                panesBuilder.AddComponentParameter(46, "Collapsible", false);
                panesBuilder.AddComponentParameter(47, "Resizable", false);
                panesBuilder.AddComponentParameter(48, "CssClass", "file-selector-left");
                panesBuilder.AddComponentParameter(49, "Size", "300px");
                panesBuilder.AddAttribute(50, "ChildContent", (RenderFragment)BuildLeftPane);
                panesBuilder.CloseComponent();

                panesBuilder.OpenComponent<SplitterPane>(57);
                panesBuilder.AddComponentParameter(58, "Collapsible", false);
                panesBuilder.AddComponentParameter(59, "Resizable", false);
                panesBuilder.AddComponentParameter(60, "CssClass", "file-selector-right");
                panesBuilder.AddAttribute(61, "ChildContent", (RenderFragment)BuildRightPane);
                panesBuilder.CloseComponent();
            }));
            splitterBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // footer with error and select button
        builder.OpenElement(76, "div");
        builder.AddAttribute(77, "class", "selec-footer");
        builder.AddAttribute(78, "style", "display:flex;width:100%;");
        if (!string.IsNullOrEmpty(error))
        {
            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "me-auto text-danger d-flex align-items-center");
            builder.AddContent(81, "* ");
            builder.AddContent(82, error);
            builder.CloseElement();
        }
        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "select-btn");
        builder.AddAttribute(85, "style", "margin-left:auto");
        builder.OpenElement(86, "button");
        builder.AddAttribute(87, "class", "btn btn-sm btn-primary me-2 mt-2");
        // Select either reports the selection and closes the dialog, or sets a mode-specific
        // error.
        builder.AddAttribute(88, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFiles));
        builder.AddContent(89, "Select");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildLeftPane(RenderTreeBuilder builder)
    {
        // Before CreateRootDirectories runs, the left pane stays empty.
        if (Directories == null)
            return;

        builder.OpenElement(51, "ul");
        builder.AddAttribute(52, "class", "list-group-flush");
        foreach (var d in Directories)
        {
            builder.OpenComponent<DirectoryItem>(53);
            builder.AddComponentParameter(54, "Directory", d);
            // In Folder mode each DirectoryItem is told that directories themselves are
            // selectable.
            builder.AddComponentParameter(55, "IsDirectorySelectMode", SelectionMode == FileSelectionMode.Folder);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private void BuildRightPane(RenderTreeBuilder builder)
    {
        // Without a selected directory, only a placeholder message is shown in place of the search
        // box and file list.
        if (SelectedDirectory != null)
        {
            builder.OpenComponent<SfTextBox>(62);
            builder.AddComponentParameter(63, "Placeholder", "Search");
            builder.AddComponentParameter(64, "Value", searchResult);
            builder.AddComponentParameter(65, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchResult = value));
            // Value, ValueChanged and ValueExpression together form the same trio that @bind-Value
            // generates.
            builder.AddComponentParameter(66, "ValueExpression", (Expression<Func<string>>)(() => searchResult));
            builder.CloseComponent();

            builder.OpenComponent<FileListComponent>(68);
            builder.AddComponentParameter(69, "Directory", SelectedDirectory);
            // In Folder mode the file list is shown for browsing only. Multiple selection is
            // enabled only in Multiple mode.
            builder.AddComponentParameter(70, "IsFileSelector", SelectionMode != FileSelectionMode.Folder);
            builder.AddComponentParameter(71, "IsMultipleSelector", SelectionMode == FileSelectionMode.Multiple);
            builder.AddComponentParameter(72, "searchResult", searchResult);
            builder.AddComponentParameter(73, "OnSearchClear", EventCallback.Factory.Create(this, () => searchResult = ""));
            builder.CloseComponent();
        }
        else
        {
            builder.AddMarkupContent(74, "<div class=\"sub-folder-container p-3\">There is no file</div>");
        }
    }

    #endregion

    #region Subscriptions

    /// <summary>
    /// The instance whose events are currently hooked. Keeping it lets a replaced parameter be
    /// unhooked from the old instance, and lets Dispose detach the right one.
    /// </summary>
    private FileManagerShareState? subscribedFileManagerShareState;

    /// <summary>
    /// Reference comparison, so the same instance is never subscribed twice; a double subscription
    /// would run each handler twice per event.
    /// </summary>
    private void SubscribeToFileManagerShareState()
    {
        // Only unsubscribe if the FileManagerShareState has changed or if it's not initialized
        if (subscribedFileManagerShareState == FileManagerShareState)
            return;

        // Unsubscribe from the old state if it exists
        if (subscribedFileManagerShareState != null)
        {
            subscribedFileManagerShareState.OnDirecotorySelect -= HandleDirectorySelect;
            subscribedFileManagerShareState.OnHideAllParent -= HandleHideAllParent;
        }

        // Update the reference and subscribe to the new state
        subscribedFileManagerShareState = FileManagerShareState;
        if (subscribedFileManagerShareState != null)
        {
            subscribedFileManagerShareState.OnDirecotorySelect += HandleDirectorySelect;
            subscribedFileManagerShareState.OnHideAllParent += HandleHideAllParent;
        }
    }

    /// <summary>
    /// Uses InvokeAsync so that re-rendering goes through the component's dispatcher when the event
    /// is raised from another context. The returned task is discarded.
    /// </summary>
    private void HandleDirectorySelect(DirectoryEditModel directory)
    {
        directoryPath = GetShrinkedPath(directory.Path);
        SelectedDirectory = directory;
        _ = InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Passes the current selection to the shared state's HideAllParrent. It is ignored while
    /// nothing is selected.
    /// </summary>
    private void HandleHideAllParent()
    {
        if (SelectedDirectory != null)
        {
            FileManagerShareState.HideAllParrent(SelectedDirectory);
            StateHasChanged();
        }
    }

    /// <summary>
    /// Unhooks both handlers so the shared state, which may outlive this component, no longer calls
    /// into it.
    /// </summary>
    public void Dispose()
    {
        if (subscribedFileManagerShareState != null)
        {
            subscribedFileManagerShareState.OnDirecotorySelect -= HandleDirectorySelect;
            subscribedFileManagerShareState.OnHideAllParent -= HandleHideAllParent;
            subscribedFileManagerShareState = null;
        }
    }


    #endregion

    #region methods



    /// <summary>
    /// Called from OnParametersSet and again at the end of ClosePopup, which rebuilds the roots for
    /// the next opening.
    /// </summary>
    private void DoInitials()
    {
        error = "";

        // This route was reached directly - probobly in development - let create a dumy state

        if (FileManagerShareState == null)
        {
            FileManagerShareState = new(fileService);
        }

        CreateRootDirectories();
    }

    /// <summary>
    /// Every root entry gets a new Guid, so a rebuild after ClosePopup produces entries with
    /// different ids than before.
    /// </summary>
    private void CreateRootDirectories()
     {
        // if we already created do nothing
        if (RootPaths == null)
        {
            RootPaths = new();
            Directories = new();

            // in this mode dont create a list of directoties in the solution
            if(IsDirectoryManagementMode == true)
            {
                // In this mode each entry's Name equals its Path. Drives rejected by
                // CheckRootDirectory stay in RootPaths but get no entry in Directories.
                DefaultDirectoryRootPath();

                // create root directory
                foreach (var item in RootPaths)
                {
                    if (fileService.CheckRootDirectory(item))
                    {
                        Directories.Add(new(Guid.NewGuid()) { Name = item, Path = item });
                    }
                }
            }
            else
            {
                var directories = this.Solution.Configuration.DirectoryManagement.Directories;

                // create the rootPath we need to send to server , and a path list to show in the left menu
                foreach (var item in directories)
                {
                    // Only configured directories accepted by CheckRootDirectory enter both
                    // RootPaths and Directories, with DirectoryName used as the display name.
                    if (fileService.CheckRootDirectory(item.Path))
                    {
                        RootPaths.Add(item.Path);
                        Directories.Add(new(Guid.NewGuid()) { Name = item.DirectoryName, Path = item.Path });
                    }
                }
            }


        }
    }

    private void DirectoryFilteredChanged(string text)
    {
        OnDirectoryFilterChange.InvokeAsync(text);
    }

    private void HandlePathChange(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        // Stores the typed text so the path box keeps its value on re-render.
        directoryPath = args.Value;
        string newPath = GetFullPath(directoryPath);
    }

    /// <summary>
    /// This method returns root path of the given full path
    /// </summary>
    /// <param name="path">A string of path relative to a root path to get root path</param>
    /// <returns>A string containing root path</returns>
    private string GetRootPath(string path)
    {
        var rootPath = "";

        // extract the root name
        var directoryNameParts = path.Split("\\", StringSplitOptions.None);

        // Matches the first backslash-separated segment against root display names; a later match
        // overwrites an earlier one. Example: "Docs\a" with a root named "Docs" at "C:\Work\Docs"
        // gives "C:\Work\Docs". With no match the result is "".
        foreach (var item in Directories)
        {
            if (item.Name == directoryNameParts[0])
            {
                rootPath = item.Path;
            }

        }
        return rootPath;
    }

    private void BackBtnClicked()
    {
        // Clears the shared state's visible items, then selects the parent. In Folder mode the
        // selection is replaced by the single path of SelectedDirectory.
        if (SelectedDirectory.Parent != null)
        {
            FileManagerShareState.HideAll();
            FileManagerShareState.DirectorySelected(SelectedDirectory.Parent);

            if (SelectionMode == FileSelectionMode.Folder)
            {
                FileManagerShareState.SelectedFiles.Clear();
                FileManagerShareState.SelectedFiles.Add(SelectedDirectory.Path);
            }
        }
    }
    /// <summary>
    /// Rebuilds a full path from root-name form, skipping empty segments so doubled or trailing
    /// backslashes vanish. Example: "Docs\a\b" with root "Docs" at "C:\Work\Docs" gives
    /// "C:\Work\Docs\a\b". With no matching root, only the remaining segments are combined.
    /// </summary>
    private string GetFullPath(string path)
    {
        // relative path
        var rootPath = GetRootPath(path);
        var fullPath = rootPath;

        // extract the root name
        var directoryNameParts = path.Split("\\", StringSplitOptions.None);

        // the first part is the root's name, which rootPath stands for
        foreach(var d in directoryNameParts.Skip(1))
        {
            if (!string.IsNullOrEmpty(d))
            {
                fullPath = Path.Combine(fullPath, d);
            }
        }

        return fullPath;
    }

    private string GetShrinkedPath(string path)
    {
        string shrinkedPath = "";
        foreach (var dir in Directories)
        {
            // The separator check stops a sibling such as "C:\Work\Docs2" from matching root
            // "C:\Work\Docs". Example: "C:\Work\Docs\a" gives "Docs\a", where the separator is a
            // backslash. The first matching root wins, and the result is "" if none matches.
            if (path == dir.Path || path.StartsWith(dir.Path + Path.DirectorySeparatorChar))
            {
                shrinkedPath = dir.Name + path.Substring(dir.Path.Length);
                break;
            }
        }
        return shrinkedPath;
    }

    private async void SelectFiles()
    {
        // Example: in Folder mode with nothing collected, the footer reads "There is no directory
        // selected" and the dialog stays open.
        if (FileManagerShareState.SelectedFiles.Count > 0)
        {
            error = "";
            searchResult = "";
            

            // get shrinked path
            List<string> selectedFilesPath = FileManagerShareState.SelectedFiles;
            List<string> resultFiles = new();

            foreach (var filePath in selectedFilesPath)
            {
                resultFiles.Add(GetShrinkedPath(filePath));
            }

            // The parent callback is awaited before ClosePopup replaces SelectedFiles and clears
            // the selection.
            await OnFilesSelect.InvokeAsync(resultFiles);
            ClosePopup();
        }
        else
        {
            switch (SelectionMode)
            {
                case FileSelectionMode.Single:
                    error = "There is no file selected";
                    break;
                case FileSelectionMode.Multiple:
                    error = "There is no files selected";
                    break;
                 case FileSelectionMode.Folder:
                    error = "There is no directory selected";
                    break;
            }
        }
    }

    /// <summary>
    /// This method returns rootpath list if user uses directory management mode
    /// </summary>
    private void DefaultDirectoryRootPath()
    {
        // Fixed candidate drives. Which of them become visible roots is decided later by
        // CheckRootDirectory.
        RootPaths = new List<string>()
        {
            "C:\\",
            "D:\\",
            "E:\\",
            "F:\\",
        };
    }

    /// <summary>
    /// Resets the selection, selected directory and path box, and nulls RootPaths so DoInitials
    /// rebuilds the roots. The OnClose callback is started but not awaited.
    /// </summary>
    private void ClosePopup()
    {
        // do dispose
        FileManagerShareState.SelectedFiles = new();
        SelectedDirectory = null;
        directoryPath = "";
        RootPaths = null;
        ShowPopup = false;
        OnClose.InvokeAsync();

        DoInitials();
    }

    #endregion
}
