namespace Silver.Models
{
    /// <summary>
    /// A named custom style written in CSS or SCSS.
    /// </summary>
    public class CustomStylingModel
    {
        /// <summary>
        /// Gets or sets the style name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the language of the content.
        /// </summary>
        public CustomStylingType StylingType { get; set; }

        /// <summary>
        /// Gets or sets the style content.
        /// </summary>
        public string Content { get; set; }
    }
}
