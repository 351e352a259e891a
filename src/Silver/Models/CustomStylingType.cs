namespace Silver.Models
{
    /// <summary>
    /// The language of a custom style.
    /// </summary>
    public enum CustomStylingType
    {
        /// <summary>Plain CSS.</summary>
        Css,
        /// <summary>SCSS, compiled to CSS.</summary>
        Scss
    }
}
