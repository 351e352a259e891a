/*
 * An entry for a single file, which adds nothing to the base fields.
 */
namespace Silver.Blazor.Editor.Components.General.FileManagement
{
    public class FileEditModel : BaseFilesEditModel
    {
    }
}
