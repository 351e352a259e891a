/*
 * Renders one directory as a tree list item and, while the directory is expanded, a nested
 * DirectoryItem for each subdirectory, one indent level deeper. A click goes through the cascaded
 * FileManagerShareState: it clears selections, raises the hide event, then selects this directory.
 * Selecting loads the directory's contents and raises OnDirecotorySelect and OnDeHighlight. Every
 * item listens to those two events so it can drop its own highlight or re-render when it is the
 * one selected. It unsubscribes when the cascaded instance changes or the component is disposed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class DirectoryItem : SilverSolutionComponentBase, IDisposable
    {
        [Parameter]
        public DirectoryEditModel Directory { get; set; }
        [Parameter]
        public int Dept { get; set; } = 0;
        [CascadingParameter(Name = "FileManagerShareState")]
        public FileManagerShareState FileManagerShareState { get; set; }
        [Parameter]
        public bool IsDirectorySelectMode { get; set; }
        /// <summary>
        /// Indent step in rem per depth level; with Dept 2 the style becomes margin-left:2rem.
        /// </summary>
        private int margin = 1;
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Directory == null) return;

            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "hand list-group-item " + (Directory.IsHighlighted ? "active" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectDirectory));
            builder.AddAttribute(3, "style", $"margin-left:{Dept * margin}rem");
            builder.AddMarkupContent(4, "<i class=\"fas fa-folder\" style=\"color:#facb1f\"></i>\n        ");
            builder.AddContent(5, Directory.Name);
            builder.CloseElement();

            // Children render only while ShowChildren is set, which FileManagerShareState sets
            // along the selected directory's ancestor chain. The cascaded state reaches each child
            // without being passed, while Dept, Directory and select mode are passed explicitly.
            if (Directory.SubDirectories != null && Directory.ShowChildren)
            {
                foreach (var subDirectory in Directory.SubDirectories)
                {
                    builder.OpenComponent<DirectoryItem>(6);
                    builder.AddAttribute(7, "Dept", Dept + 1);
                    builder.AddAttribute(8, "Directory", subDirectory);
                    builder.AddAttribute(9, "IsDirectorySelectMode", IsDirectorySelectMode);
                    builder.CloseComponent();
                }
            }
        }
        protected override void OnParametersSet()
        {
            // Check if the FileManagerShareState has actually changed
            if (subscribedFileManagerShareState == FileManagerShareState)
                return;

            // Unsubscribe from the previous FileManagerShareState if it exists
            UnsubscribeFromFileManagerShareState();

            // Subscribe to the new FileManagerShareState
            if (FileManagerShareState == null) return;
            FileManagerShareState.OnDeHighlight += HandleDeHighlight;
            FileManagerShareState.OnDirecotorySelect += HandleDirectorySelect;
            subscribedFileManagerShareState = FileManagerShareState;
        }
        /// <summary>
        /// Order matters: DeSelect clears SelectedFiles and this directory's child selections,
        /// HideAll raises OnHideAllParent, and only then DirectorySelected loads contents,
        /// highlights this item and expands its ancestors, so the expansion comes after whatever
        /// the hide handlers change.
        /// </summary>
        private void SelectDirectory()
        {

            FileManagerShareState.DeSelect(Directory);
            FileManagerShareState.HideAll();
            FileManagerShareState.DirectorySelected(Directory);
            if (IsDirectorySelectMode)
            {
                // In directory-select mode the path is added after DeSelect has already emptied
                // the list.
                FileManagerShareState.SelectedFiles.Add(Directory.Path);
            }
        }
        private void HandleDeHighlight(string excludedId)
        {
            // The excluded id is the directory just selected, so each other highlighted item
            // clears itself. InvokeAsync runs the re-render on this component's dispatcher,
            // because the event is raised from another component's click handler.
            if (Directory.IsHighlighted && Directory.Id != excludedId)
            {
                Directory.IsHighlighted = false;
                InvokeAsync(StateHasChanged);
            }
        }
        private void HandleDirectorySelect(DirectoryEditModel directory)
        {
            // Every item receives the event, but only the one whose Id matches re-renders, showing
            // its new highlight and expanded children.
            if (directory.Id == Directory.Id)
            {
                InvokeAsync(StateHasChanged);
            }
        }
        //Unsubscribe from the previous
        private FileManagerShareState subscribedFileManagerShareState;
        private void UnsubscribeFromFileManagerShareState()
        {
            if (subscribedFileManagerShareState == null) return;
            subscribedFileManagerShareState.OnDeHighlight -= HandleDeHighlight;
            subscribedFileManagerShareState.OnDirecotorySelect -= HandleDirectorySelect;
            subscribedFileManagerShareState = null;
        }
        public void Dispose()
        {
            UnsubscribeFromFileManagerShareState();
        }
        
    }    
}
