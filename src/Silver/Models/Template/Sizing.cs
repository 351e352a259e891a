using System.Globalization;
using Silver.Models.ViewModels;

namespace Silver.Models.Template
{
    /// <summary>
    /// A size: a value with its CSS unit, and the colour and style when it is a border width.
    /// Each change raises <see cref="Changed"/>.
    /// </summary>
    public class Sizing
    {
        private decimal value;
        private string type = "px";
        private string color;
        private string borderStyle;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public decimal Value { get => value; set => Set(ref this.value, value); }

        /// <summary>
        /// Gets or sets the CSS unit (px by default).
        /// </summary>
        public string Type { get => type; set => Set(ref type, value); }

        /// <summary>
        /// Gets or sets the border colour.
        /// </summary>
        public string Color { get => color; set => Set(ref color, value); }

        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
        public string BorderStyle { get => borderStyle; set => Set(ref borderStyle, value); }

        /// <summary>
        /// Raised when a value of the sizing changes.
        /// </summary>
        public event Action Changed;

        /// <summary>
        /// Gets the absolute units.
        /// </summary>
        public static List<SilverComboBoxModel> GetAbsoluteSizingTypes => Units("px", "%", "em", "rem", "vw", "vh");

        /// <summary>
        /// Gets the units of a grid track; auto, max-content and min-content are grouped as "AutoValue".
        /// </summary>
        public static List<SilverComboBoxModel> GetGridSizeTypes => Units("px", "%", "em", "rem", "vw", "vh", "fr", "auto", "max-content", "min-content");

        /// <summary>
        /// Gets the units of a size.
        /// </summary>
        public static List<SilverComboBoxModel> GetSizeTypes => Units("px", "%", "em", "rem", "vw", "vh", "auto");

        /// <summary>
        /// Gets the CSS value: the number with its unit, or the unit alone for auto, max-content and min-content.
        /// </summary>
        /// <returns>The CSS value.</returns>
        internal string ToCss()
        {
            string unit = string.IsNullOrEmpty(Type) ? "px" : Type;
            return IsAuto(unit) ? unit : Value.ToString("0.####", CultureInfo.InvariantCulture) + unit;
        }

        private static bool IsAuto(string unit) => unit is "auto" or "max-content" or "min-content";

        private static List<SilverComboBoxModel> Units(params string[] units)
        {
            return units.Select(u => new SilverComboBoxModel(u, u, IsAuto(u) ? "AutoValue" : "Unit")).ToList();
        }

        private void Set<T>(ref T field, T newValue)
        {
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                field = newValue;
                Changed?.Invoke();
            }
        }
    }
}
