/*
 * Shows the contents of one directory as a grid: its subdirectories through
 * FileViewerDirectoryListComponent and its files through FileViewerFileListComponent, each
 * filtered by the searchResult text. A click in either child list calls DeSelected, which clears
 * selections inside this directory through the cascaded FileManagerShareState. When there is no
 * directory, or it has neither subdirectories nor files, a plain no-file message is rendered
 * instead of the grid content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class FileListComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public DirectoryEditModel Directory { get; set; }
        [CascadingParameter(Name = "FileManagerShareState")]
        public FileManagerShareState? FileManagerShareState { get; set; }
        [Parameter]
        public bool IsMultipleSelector { get; set; }
        [Parameter]
        public bool IsFileSelector { get; set; }
        [Parameter]
        public EventCallback OnSearchClear { get; set; }
        [Parameter]
        public string searchResult { get; set; } = "";
        [Inject]
        private IFileManagementService fileService { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sub-folder-container");
            builder.AddAttribute(2, "style");
            if (Directory != null)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "files-grid");
                // Each child list is rendered only when its unfiltered collection is non-empty, so
                // the filter methods are reached here only with a non-null collection.
                if (Directory.SubDirectories != null && Directory.SubDirectories.Count > 0)
                {
                    builder.OpenComponent<FileViewerDirectoryListComponent>(5);
                    builder.AddAttribute(6, "OnDirectoryClick", EventCallback.Factory.Create(this, DeSelected));
                    builder.AddAttribute(7, "Directories", FilteredDirectories());
                    builder.AddAttribute(8, "IsFileSelectMode", IsFileSelector);
                    // The child's search-clear request is forwarded to this component's own
                    // OnSearchClear callback.
                    builder.AddAttribute(9, "OnSearchClear", EventCallback.Factory.Create(this, () => OnSearchClear.InvokeAsync()));
                    builder.CloseComponent();
                }
                if (Directory.Files != null && Directory.Files.Count > 0)
                {
                    builder.OpenComponent<FileViewerFileListComponent>(10);
                    builder.AddAttribute(11, "Files", FilteredFiles());
                    builder.AddAttribute(12, "OnFileClick", EventCallback.Factory.Create(this, DeSelected));
                    builder.AddAttribute(13, "IsMultipleSelector", IsMultipleSelector);
                    builder.AddAttribute(14, "IsFileSelectMode", IsFileSelector);
                    builder.CloseComponent();
                }
                builder.CloseElement();
                // These checks use the unfiltered collections, so a search that matches nothing
                // leaves the grid empty without showing the message.
                bool hasNoDirectories = Directory.SubDirectories == null || Directory.SubDirectories.Count <= 0;
                bool hasNoFiles = Directory.Files == null || Directory.Files.Count <= 0;
                if (hasNoDirectories && hasNoFiles)
                {
                    builder.AddMarkupContent(15, "<div class=\"p-3\">\n                There is no file\n            </div>");
                }
            }
            else
            {
                builder.AddMarkupContent(16, "<div class=\"ms-3\">\n            There is no file\n        </div>");
            }
            builder.CloseElement();
        }
        /// <summary>
        /// Clears SelectedFiles and the selection flags of this directory's direct children before
        /// the child list handles the click.
        /// </summary>
        private void DeSelected()
        {
            FileManagerShareState!.DeSelect(Directory);
        }
        private List<DirectoryEditModel> FilteredDirectories()
        {
            // Case-insensitive substring match after trimming both sides: a name "Docs " with
            // search " doc" compares "docs" to "doc" and is kept. An empty search keeps every
            // entry, since every string contains the empty string.
            return Directory!.SubDirectories!.Where(d => d.Name.ToLower().Trim().Contains(searchResult.ToLower().Trim())).ToList();
        }
        private List<FileEditModel> FilteredFiles()
        {
            return Directory!.Files!.Where(d => d.Name.ToLower().Trim().Contains(searchResult.ToLower().Trim())).ToList();
        }
    }
}
