/*
 * Renders a clickable list of files and keeps their selection in step with a FileManagerShareState
 * cascaded from a parent. A click either toggles a file (multi-select) or selects it and notifies
 * the parent, and in select mode the file's path is also added to or removed from the shared
 * SelectedFiles. The component listens for deselection events on the shared state and rerenders
 * when the id belongs to one of its files, detaching that listener when the state instance changes
 * or the component is disposed.
 */
using Silver.Blazor.Editor.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class FileViewerFileListComponent : SilverSolutionComponentBase, IDisposable
    {
        /// <summary>
        /// Remembers which instance the handler is attached to, so a newly cascaded instance can
        /// replace it without the old one keeping a reference to this component.
        /// </summary>
        private FileManagerShareState _subscribedFileManagerShareState;
        #region Properties
        [Parameter]
        public List<FileEditModel> Files { get; set; }

        [CascadingParameter(Name = "FileManagerShareState")]
        public FileManagerShareState FileManagerShareState { get; set; }

        [Parameter]
        public EventCallback OnFileClick { get; set; }
        [Parameter]
        public bool IsFileSelectMode { get; set; }
        [Parameter]
        public bool IsMultipleSelector { get; set; }

        #endregion

        #region Lifecycle Methods

        protected override void OnParametersSet()
        {
            // Reference check: the same instance, or both null, returns early, so the handler is
            // never attached twice and run twice per event.
            if (_subscribedFileManagerShareState == FileManagerShareState)
                return;

            // Unsubscribe previous FileManagerShareState handlers
            if (_subscribedFileManagerShareState != null)
            {
                _subscribedFileManagerShareState.OnDeSelecteFile -= HandleDeSelectedFile;
            }

            _subscribedFileManagerShareState = FileManagerShareState;

            // Subscribe new FileManagerShareState handlers
            if (_subscribedFileManagerShareState != null)
            {
                _subscribedFileManagerShareState.OnDeSelecteFile += HandleDeSelectedFile;
            }
        }

        private void HandleDeSelectedFile(string id)
        {
            // When Files is null the null-conditional yields null, and == true turns that into
            // false, so nothing rerenders.
            if(Files?.Any(f=> f.Id == id) == true)
            {
                // InvokeAsync routes the rerender through the component's dispatcher, so it works
                // whichever context raised the event.
                _ = InvokeAsync(StateHasChanged);
            }
        }        

        public void Dispose()
        {
            if (_subscribedFileManagerShareState != null)
            {
                _subscribedFileManagerShareState.OnDeSelecteFile -= HandleDeSelectedFile;
                _subscribedFileManagerShareState = null;
            }
        }
        #endregion

        private void FileClickHandler(FileEditModel file)
        {
            if (IsMultipleSelector)
            {
                // Multi-select toggles: a first click on an unselected file selects it and, in
                // select mode, adds its path; a second click deselects it and removes the path.
                file.IsSelected = !file.IsSelected;
                if (IsFileSelectMode)
                {
                    if (file.IsSelected)
                        FileManagerShareState.SelectedFiles.Add(file.Path);
                    else
                        FileManagerShareState.SelectedFiles.Remove(file.Path);
                }
            }
            else
            {
                OnFileClick.InvokeAsync();
                file.IsSelected = true;
                // Single-select only ever sets the flag to true; the Any check keeps a path from
                // being added twice when the same file is clicked again.
                if (!FileManagerShareState.SelectedFiles.Any(p => p == file.Path) && IsFileSelectMode)
                    FileManagerShareState.SelectedFiles.Add(file.Path);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (Files != null)
            {
                foreach (var file in Files)
                {
                    __builder.OpenElement(0, "div");
                    __builder.AddAttribute(1, "class", "file-container " + (file.IsSelected ? "active" : ""));
                    __builder.AddEventStopPropagationAttribute(2, "onclick", true);
                    // Each foreach iteration has its own variable, so every closure calls
                    // FileClickHandler with its own file.
                    __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => FileClickHandler(file)));
                    __builder.AddMarkupContent(4, "<div class=\"file-icon\"><i class=\"far fa-file-alt\"></i></div>\n            ");
                    __builder.OpenElement(5, "div");
                    __builder.AddAttribute(6, "class", "file-label");
                    __builder.AddAttribute(7, "style");
                    __builder.AddContent(8, file.Name);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
        }
    }
}
