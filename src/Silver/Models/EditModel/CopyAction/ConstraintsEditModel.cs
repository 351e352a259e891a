namespace Silver.Models.EditModel.CopyAction
{
    /// <summary>
    /// A list of constraints.
    /// </summary>
    public class ConstraintsEditModel
    {
        /// <summary>
        /// Gets or sets the constraints.
        /// </summary>
        public List<ConstraintEditModel> Constraint { get; set; } = new List<ConstraintEditModel>();
    }
}
