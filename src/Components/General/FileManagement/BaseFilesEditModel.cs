/*
 * Shared fields of a file or directory entry, where each new instance gets a fresh GUID string as
 * its Id.
 */
using System;

namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class BaseFilesEditModel
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsSelected { get; set; }
    }
}
