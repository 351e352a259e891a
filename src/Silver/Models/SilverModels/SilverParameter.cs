namespace Silver.Models.SilverModels
{
    /// <summary>
    /// A named parameter whose value comes from a source given by its type.
    /// </summary>
    public class SilverParameter
    {
        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets where the value comes from.
        /// </summary>
        public SilverParameterType ParameterType { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value { get; set; }
    }
}
