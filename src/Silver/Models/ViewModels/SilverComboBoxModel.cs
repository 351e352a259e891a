using Newtonsoft.Json;

namespace Silver.Models.ViewModels
{
    /// <summary>
    /// An item of a dropdown or combo box.
    /// </summary>
    public class SilverComboBoxModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SilverComboBoxModel"/> class.
        /// </summary>
        public SilverComboBoxModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SilverComboBoxModel"/> class.
        /// </summary>
        /// <param name="text">The shown text.</param>
        /// <param name="value">The value.</param>
        public SilverComboBoxModel(string text, object value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SilverComboBoxModel"/> class.
        /// </summary>
        /// <param name="text">The shown text.</param>
        /// <param name="value">The value.</param>
        /// <param name="groupBy">The group of the item.</param>
        public SilverComboBoxModel(string text, object value, string groupBy) : this(text, value)
        {
            GroupBy = groupBy;
        }

        /// <summary>
        /// Gets or sets the shown text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets the value as a string.
        /// </summary>
        [JsonIgnore]
        public string StringValue => Value?.ToString();

        /// <summary>
        /// Gets or sets the group of the item.
        /// </summary>
        public string GroupBy { get; set; }

        /// <summary>
        /// Gets or sets extra data carried by the item.
        /// </summary>
        public Dictionary<string, object> AdditionalData { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// Gets the data types a property can have: the text shown and the data type code stored in the solution.
        /// </summary>
        /// <returns>The list of data types.</returns>
        public static List<SilverComboBoxModel> GetListOfTypes()
        {
            return new List<SilverComboBoxModel>
            {
                new SilverComboBoxModel("Boolean", "bool"),
                new SilverComboBoxModel("String", "string"),
                new SilverComboBoxModel("Integer", "int"),
                new SilverComboBoxModel("Float", "float"),
                new SilverComboBoxModel("Decimal", "decimal"),
                new SilverComboBoxModel("Datetime", "datetime"),
                new SilverComboBoxModel("Date", "date"),
                new SilverComboBoxModel("Time", "time"),
                new SilverComboBoxModel("uniqueidentifier", "guid"),
                new SilverComboBoxModel("BLOB", "oledbimage")
            };
        }
    }
}
