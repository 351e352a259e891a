/*
 * A directory node in the file tree that holds child directories and files, a link back to its
 * parent, and flags for expansion and highlighting.
 */
using System;
using System.Collections.Generic;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class DirectoryEditModel : BaseFilesEditModel
    {
        public List<DirectoryEditModel> SubDirectories { get; set; } = new List<DirectoryEditModel>();

        public List<FileEditModel> Files { get; set; } = new List<FileEditModel>();

        public bool ShowChildren { get; set; } = false;
        /// <summary>
        /// Replaces the random default Id with the given GUID.
        /// </summary>
        public DirectoryEditModel( Guid id)
        {
            Id = id.ToString();
        }

        public bool IsHighlighted { get; set; }

        public DirectoryEditModel? Parent { get; set; }

    }
}
