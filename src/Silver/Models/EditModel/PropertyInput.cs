using System.Collections.ObjectModel;

namespace Silver.Models.EditModel
{
    /// <summary>
    /// The input settings of a property: its control, length and rich-text tools.
    /// </summary>
    public class PropertyInput
    {
        private string controlType;
        private int maxLength;

        /// <summary>
        /// Gets or sets the input control (for example SilverHtmlBox, SilverFileUploader).
        /// Changing it asks the views to revalidate.
        /// </summary>
        public string ControlType
        {
            get => controlType;
            set { if (controlType != value) { controlType = value; RevalidateRequested?.Invoke(); } }
        }

        /// <summary>
        /// Gets or sets the maximum length of the input. Changing it asks the views to revalidate.
        /// </summary>
        public int MaxLength
        {
            get => maxLength;
            set { if (maxLength != value) { maxLength = value; RevalidateRequested?.Invoke(); } }
        }

        /// <summary>
        /// Gets or sets the tools of the rich-text editor toolbar.
        /// </summary>
        public ObservableCollection<string> RichTextEditorTools { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Raised when a change of the input asks the views to revalidate it.
        /// </summary>
        public event Action RevalidateRequested;
    }
}
