namespace Silver.Models.SilverModels
{
    /// <summary>
    /// The look of a button: class, icon, text and their order.
    /// </summary>
    public class SilverButtonStyle
    {
        /// <summary>
        /// Gets or sets a value indicating whether only the icon is shown.
        /// </summary>
        public bool IconOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the icon comes before the text.
        /// </summary>
        public bool IconFirst { get; set; }

        /// <summary>
        /// Gets or sets the icon class (for example "fas fa-save").
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the button class.
        /// </summary>
        public string ButtonClass { get; set; }

        /// <summary>
        /// Gets or sets the button text.
        /// </summary>
        public string ButtonText { get; set; }
    }
}
