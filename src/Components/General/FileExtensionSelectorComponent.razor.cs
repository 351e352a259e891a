/*
 * Lets the user choose file extensions from a list that can be filtered, and reports the choice as
 * a comma-separated string. Each parameter update splits the incoming string into a working list.
 * Toggles edit that list, and Apply joins it back and raises the callback.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;

namespace Silver.Blazor.Editor.Components.General
{
    public partial class FileExtensionSelectorComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public Property Property { get; set; } = default!;

        [Parameter]
        public string SelectedExtension { get; set; } = null!;

        [Parameter]
        public EventCallback<string> OnExtensionselectApply { get; set; }

        [Parameter]
        public bool IsBaseExtensions { get; set; }

        [Inject]
        private IDataTypeService dataTypeService {  get; set; } = default!;

        private string filter = "";
        List<FileExtensionViewModel> ExtensionList = FileExtensionViewModel.Extensions;
        List<string> selectedExtensionList = new();
        bool showDialog = false;

        protected override void OnParametersSet()
        {
            // Every parameter update rebuilds the selection from SelectedExtension, so toggles
            // made before Apply are discarded.
            filter = "";
            selectedExtensionList = new();

            if(SelectedExtension != null)
            {
                if(SelectedExtension.Length > 0)
                {
                    // Spaces are stripped before splitting, so "pdf, doc,," becomes "pdf,doc,,",
                    // which splits into "pdf", "doc", "" and "". The next line drops the empty
                    // entries, but duplicates are kept.
                    selectedExtensionList = SelectedExtension.Trim().Replace(" ", "").Split(",").ToList();
                    selectedExtensionList.RemoveAll(x => x.Length == 0);
                }
            }
            
        }

        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Returns a CSS class that shows the control only for base extensions or a
        /// SilverFileUploader input, and hides it with d-none otherwise.
        /// </summary>
        private string CheckForFileExtension()
        {
            if (IsBaseExtensions == true)
            {
                return "icon-container";
            }

            if (Property != null)
            {
                if (Property.Input.ControlType == "SilverFileUploader")
                {
                    return "icon-container";
                }
            }

            return "d-none";
        }

        void ToggleChecked(string ext)
        {
            if(selectedExtensionList.Any(x => x == ext))
            {
                // Remove deletes only the first match, so a duplicated extension needs one click
                // per copy.
                selectedExtensionList.Remove(ext);
            }
            else
            {
                selectedExtensionList.Add(ext);
            }
        }

        void Apply()
        {
            showDialog = false;
            SelectedExtension = "";
            // Joins with no spaces, so "pdf" and "doc" become "pdf,doc".
            SelectedExtension = String.Join(",", selectedExtensionList);
            OnExtensionselectApply.InvokeAsync(SelectedExtension);
        }

        List<FileExtensionViewModel> GetFilteredList()
        {
            // Matches the filter as a case-insensitive substring of the extension, description or
            // group. An empty filter keeps every entry.
            return ExtensionList.Where(x => x.Extension.ToLower().Contains(filter.ToLower()) || x.Description.ToLower().Contains(filter.ToLower()) || x.Group.ToLower().Contains(filter.ToLower())).ToList();
        }
    }
}
