namespace Silver.Models.Template
{
    /// <summary>
    /// A spacing (margin or padding) per side, or one for all sides.
    /// </summary>
    public class Spacing
    {
        /// <summary>
        /// Gets or sets the top spacing.
        /// </summary>
        public Sizing Top { get; set; } = new Sizing();

        /// <summary>
        /// Gets or sets the left spacing.
        /// </summary>
        public Sizing Left { get; set; } = new Sizing();

        /// <summary>
        /// Gets or sets the right spacing.
        /// </summary>
        public Sizing Right { get; set; } = new Sizing();

        /// <summary>
        /// Gets or sets the bottom spacing.
        /// </summary>
        public Sizing Bottom { get; set; } = new Sizing();

        /// <summary>
        /// Gets or sets the spacing of all sides, used instead of the sides when not 0.
        /// </summary>
        public Sizing All { get; set; } = new Sizing();
    }
}
