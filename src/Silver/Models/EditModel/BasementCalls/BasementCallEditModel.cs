namespace Silver.Models.EditModel.BasementCalls
{
    /// <summary>
    /// A basement call: a named function called on a basement domain.
    /// </summary>
    public class BasementCallEditModel
    {
        /// <summary>
        /// Gets or sets the call name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the function called.
        /// </summary>
        public string Function { get; set; }

        /// <summary>
        /// Gets or sets the basement domain.
        /// </summary>
        public string BasementDomain { get; set; }

        /// <summary>
        /// Gets or sets the identifier within the domain.
        /// </summary>
        public string BasementDomainIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the stored call value.
        /// </summary>
        public string BasementCallValue { get; set; }
    }
}
