namespace Silver.Models.EditModel
{
    /// <summary>
    /// The where part of a query.
    /// </summary>
    public class Where
    {
        /// <summary>
        /// Gets or sets the conditions.
        /// </summary>
        public List<Append> Appends { get; set; } = new List<Append>();
    }
}
