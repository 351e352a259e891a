using Silver.Models.SilverModels;

namespace Silver.Models.EditModel.CopyAction
{
    /// <summary>
    /// A constraint: a property compared with a value by an operator.
    /// </summary>
    public class ConstraintEditModel
    {
        /// <summary>
        /// Gets or sets the compared side when both sides are parameters.
        /// </summary>
        public SilverParameter PropertyParameter { get; set; } = new SilverParameter();

        /// <summary>
        /// Gets or sets the value compared with.
        /// </summary>
        public SilverParameter PropertyValueParameter { get; set; } = new SilverParameter();

        /// <summary>
        /// Gets or sets the compared property.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        public string Operator { get; set; } = "";

        /// <summary>
        /// Gets or sets the data type of the compared values.
        /// </summary>
        public string DataType { get; set; }
    }
}
