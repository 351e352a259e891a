namespace Silver.Models.EditModel
{
    /// <summary>
    /// A condition of a query's where part.
    /// </summary>
    public class Append
    {
        /// <summary>
        /// Gets or sets the property compared.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// Gets or sets the lookup whose values are used by the "in" operator.
        /// </summary>
        public string InLookUp { get; set; }

        /// <summary>
        /// Gets or sets the value compared with.
        /// </summary>
        public string PropertyValue { get; set; }

        /// <summary>
        /// Gets or sets the data type of the value.
        /// </summary>
        public string DataType { get; set; }
    }
}
