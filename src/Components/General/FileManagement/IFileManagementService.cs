/*
 * Declares file-system helpers: a root directory check, directory and file listings for a path,
 * and clearing directory highlights.
 */
namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public interface IFileManagementService
    {
        bool CheckRootDirectory(string path);
        List<string> GetDirectories(string path);
        List<string> GetFiles(string path);
        void DeHighlightDirectories(List<DirectoryEditModel> directories);
    }
}
