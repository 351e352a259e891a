/*
 * Holds a list of directories, clears their highlight whenever the cascaded FileManagerShareState
 * raises OnDeHighlight, and then re-renders. The subscription follows the cascaded instance:
 * OnParametersSet moves the handler from the old instance to the new one only when the reference
 * changes, and Dispose removes it. Two helpers compare directory paths against a selected path.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class DirectoryListComponent : SilverSolutionComponentBase,IDisposable
    {
        [Parameter]public List<DirectoryEditModel> Directories { get; set; }
        [Parameter]public int MarginLeft { get; set; }
        [CascadingParameter(Name = "FileManagerShareState")]
        public FileManagerShareState? FileManagerShareState { get; set; }
        [Parameter]
        public string SelectedDirectoryPath { get; set; }
        [Inject]
        private IFileManagementService fileService { get; set; }
        protected override void OnParametersSet()
        {
            if (subscribedFileManagerShareState == FileManagerShareState)
                return;

            // Unsubscribe from the old instance
            if (subscribedFileManagerShareState != null)
                subscribedFileManagerShareState.OnDeHighlight -= OnDeHighlight;

            // Subscribe to the new instance
            subscribedFileManagerShareState = FileManagerShareState;
            if (subscribedFileManagerShareState != null)
                subscribedFileManagerShareState!.OnDeHighlight += OnDeHighlight;
        }
        /// <summary>
        /// The excluded id is not used here; the service call receives the whole list, and the
        /// re-render runs through this component's dispatcher.
        /// </summary>
        private void OnDeHighlight(string id)
        {
            fileService.DeHighlightDirectories(Directories);
            InvokeAsync(StateHasChanged);
        }
        private FileManagerShareState? subscribedFileManagerShareState;
        public void Dispose()
        {
            // Unsubscribe from the event when the component is disposed
            if (subscribedFileManagerShareState == null) return;
            subscribedFileManagerShareState!.OnDeHighlight -= OnDeHighlight;
            subscribedFileManagerShareState = null;

        }
        /// <summary>
        /// True only when SelectedDirectoryPath equals the directory's path exactly.
        /// </summary>
        private bool CheckDirectoryHighlight(DirectoryEditModel directory)
        {
            if (SelectedDirectoryPath == directory.Path)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when path equals the directory path or, once the directory path is removed from it,
        /// starts with a backslash. For directory C:\a, path C:\a\b leaves \b (true), while C:\ab
        /// leaves b (false).
        /// </summary>
        private bool CheckDirectoryPath(string path, DirectoryEditModel directory)
        {
            if (directory.Path == path)
            {
                return true;
            }

            if (path.Contains(directory.Path))
            {
                string newPath = path.Replace(directory.Path, "");
                if (newPath.StartsWith("\\"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
