/*
 * Renders one clickable folder entry for each item in Directories, using the FileManagerShareState
 * cascaded under the name "FileManagerShareState". A single click raises OnDirectoryClick and
 * marks the entry selected; unless IsFileSelectMode is set, it also adds the entry's path to the
 * shared SelectedFiles. A double click on the icon clears the shared view, selects that directory
 * through the shared state and raises OnSearchClear. The component listens to the state's
 * OnDeSelectDirectory event so it re-renders when one of its own entries is deselected.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Silver.Blazor.Editor.Components.General.FileManagement;
public class FileViewerDirectoryListComponent : SilverSolutionComponentBase, IDisposable
{
    #region parameters
    [Parameter] public List<DirectoryEditModel>? Directories { get; set; }
    [Parameter] public EventCallback OnDirectoryClick { get; set; }

    [CascadingParameter(Name = "FileManagerShareState")] public FileManagerShareState FileManagerShareState { get; set; }

    /// <summary>
    /// When true, a single click does not add the directory's path to SelectedFiles.
    /// </summary>
    [Parameter] public bool IsFileSelectMode { get; set; }

    [Parameter] public EventCallback OnSearchClear { get; set; }

    #endregion


    #region Injects

    [Inject] private IFileManagementService fileService { get; set; }

    #endregion

    #region Overrides

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Directories == null)
            return;

        foreach (var directory in Directories)
        {
            builder.OpenElement(0, "div");
            // The "active" class follows each entry's IsSelected flag.
            builder.AddAttribute(1, "class", "directory-container " + (directory.IsSelected ? "active" : ""));
            // Stops the click from bubbling, so a click on a nested entry does not also fire an
            // enclosing entry's handler.
            builder.AddEventStopPropagationAttribute(2, "onclick", true);
            // Each foreach iteration has its own directory variable, so every handler acts on its
            // own entry.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickFileHandler(directory)));

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "directory-icon");
            // Only a double click on the icon opens the directory; the label does not react to it.
            builder.AddAttribute(6, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoubleClickHandler(directory)));
            builder.AddMarkupContent(7, "<i class=\"fas fa-folder\"></i>");
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "directory-label");
            builder.AddAttribute(11, "style");
            builder.AddContent(12, directory.Name);
            builder.CloseElement();

            builder.CloseElement();
        }
    }

    /// <summary>
    /// Rebinds the OnDeSelectDirectory handler only when the cascaded instance changes, unhooking
    /// it from the previous instance first.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (subscribedFileManagerShareState == FileManagerShareState)
            return;

        if (subscribedFileManagerShareState != null)
            subscribedFileManagerShareState.OnDeSelectDirectory -= HandleDirectoryDeselected;

        subscribedFileManagerShareState = FileManagerShareState;
        if (subscribedFileManagerShareState != null)
            subscribedFileManagerShareState.OnDeSelectDirectory += HandleDirectoryDeselected;
    }

    #endregion

    #region Subscriptions

    private FileManagerShareState? subscribedFileManagerShareState;

    /// <summary>
    /// Re-renders only when the deselected id belongs to one of this list's entries.
    /// </summary>
    private void HandleDirectoryDeselected(string id)
    {
        if (Directories != null && Directories.Any(d => d.Id == id))
        {
            StateHasChanged();
        }
    }

    public void Dispose()
    {
        if (subscribedFileManagerShareState == null)
            return;

        subscribedFileManagerShareState.OnDeSelectDirectory -= HandleDirectoryDeselected;
        subscribedFileManagerShareState = null;
    }

    #endregion
    #region Methods

    private void DoubleClickHandler(DirectoryEditModel directory)
    {
        // Clears the shared view before selecting, so only the chosen directory's contents remain
        // shown.
        this.FileManagerShareState.HideAll();
        this.FileManagerShareState.DirectorySelected(directory);

        OnSearchClear.InvokeAsync();
    }

    private void ClickFileHandler(DirectoryEditModel directory)
    {
        // The callback is started but not awaited, so the selection changes below happen right
        // after it starts.
        OnDirectoryClick.InvokeAsync();

        directory.IsSelected = true;

        if(!IsFileSelectMode)
        {
            this.FileManagerShareState.SelectedFiles.Add(directory.Path);
        }
    }

    #endregion
}
