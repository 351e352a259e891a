namespace Silver.Models.Template
{
    /// <summary>
    /// A card showing a business entity.
    /// </summary>
    public class BeCard
    {
        /// <summary>
        /// Gets or sets the card id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the card name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the business entity shown.
        /// </summary>
        public string BusinessEntity { get; set; }

        /// <summary>
        /// Gets or sets the id of the card's control.
        /// </summary>
        public Guid ControlId { get; set; }
    }
}
