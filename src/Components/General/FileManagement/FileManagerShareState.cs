/*
 * Shared selection state for the file manager, consumed by components as a cascading parameter
 * named FileManagerShareState, so they coordinate through its Action events rather than directly.
 * DirectorySelected is the main path: it loads a directory's subdirectories once, highlights it,
 * expands it and its ancestors, and records its path. It then reloads its files from
 * IFileManagementService and raises OnDirecotorySelect and OnDeHighlight. DeSelect empties
 * SelectedFiles, clears the selection flags of one directory's direct children and raises an event
 * for each cleared id.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.IO;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class FileManagerShareState
    {
        public Action<DirectoryEditModel>? OnDirecotorySelect { get; set; }
        public Action<string>? OnDeSelectDirectory { get; set; }
        public Action<string>? OnDeSelecteFile { get; set; }
        public Action? OnHideAllParent { get; set; }
        public Action<string>? OnDeHighlight { get; set; }
        public string DirecotoryPath { get; set; }
        /// <summary>
        /// Paths chosen for selection; emptied at the start of every DeSelect call.
        /// </summary>
        public List<string> SelectedFiles { get; set; } = new List<string>();
        private readonly IFileManagementService fileService;
        public FileManagerShareState(IFileManagementService fileService)
        {
            this.fileService = fileService;
        }
        public void DirectorySelected(DirectoryEditModel directory)
        {
            CreateChildDirectory(directory);
            directory.IsHighlighted = true; 
            ShowAllParentCheck(directory);
            DirecotoryPath = directory.Path;
            GetFiles(directory);
            // Notifications come last, so handlers see the directory already highlighted and
            // filled. OnDeHighlight carries this id so DirectoryItem handlers leave this
            // directory's highlight in place.
            OnDirecotorySelect?.Invoke(directory);
            OnDeHighlight?.Invoke(directory.Id);
        }
        public void DeSelect(DirectoryEditModel directory)
        {
            SelectedFiles.Clear();
            // Only direct children are cleared, not deeper descendants; each cleared item raises
            // its id so its component can update.
            if (directory.SubDirectories != null)
            {
                foreach (var d in directory.SubDirectories)
                {
                    if (d.IsSelected)
                    {
                        d.IsSelected = false;
                        OnDeSelectDirectory?.Invoke(d.Id);
                    }
                }
            }
            if (directory.Files != null)
            {
                foreach (var d in directory.Files)
                {
                    if (d.IsSelected)
                    {
                        d.IsSelected = false;
                        OnDeSelecteFile?.Invoke(d.Id);
                    }
                }
            }
        }
        public void DeHighlight(string excludedId)
        {
            OnDeHighlight?.Invoke(excludedId);
        }
        private void GetFiles(DirectoryEditModel directory)
        {
            var files = fileService.GetFiles(directory.Path);
            if (files != null)
            {
                // A non-null result replaces the file list outright, so files are reloaded on
                // every selection, while a null result leaves the previous list untouched.
                directory.Files = new List<FileEditModel>();
                foreach (var file in files)
                {
                    directory.Files.Add(new FileEditModel()
                    {
                        Name = file,
                        Path = Path.Combine(directory.Path, file),
                    });
                }
            }

        }

        public void CreateChildDirectory(DirectoryEditModel directory)
        {
            var directories = fileService.GetDirectories(directory.Path);
            if (directories != null && directories.Count > 0)
            {
                // Subdirectories are built only once; an existing non-empty list is kept, so the
                // Guid ids held by rendered items stay the same across repeated selections.
                if (directory.SubDirectories == null || directory.SubDirectories.Count == 0)
                {
                    directory.SubDirectories = new List<DirectoryEditModel>();
                    foreach (var dir in directories)
                    {
                        directory.SubDirectories.Add(new DirectoryEditModel(Guid.NewGuid())
                        {
                            Name = dir,
                            Path = Path.Combine(directory.Path, dir),
                            Parent = directory,
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Collapses this directory and every ancestor by following Parent up to the root.
        /// </summary>
        public void HideAllParrent(DirectoryEditModel directory)
        {
            directory.ShowChildren = false;
            if (directory.Parent != null)
            {
                HideAllParrent(directory.Parent);
            }
        }
        public void HideAll()
        {
            OnHideAllParent?.Invoke();
        }
        /// <summary>
        /// Expands the directory itself and each ancestor up to the root, so the tree path down to
        /// the selection becomes visible.
        /// </summary>
        private void ShowAllParentCheck(DirectoryEditModel directory)
        {
            directory.ShowChildren = true;
            if (directory.Parent != null)
            {
                ShowAllParentCheck(directory.Parent);
            }
        }
    }
}
