namespace Silver.Models
{
    /// <summary>
    /// A database table with its columns.
    /// </summary>
    public class DbTableInfo
    {
        /// <summary>
        /// Gets or sets the table name.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        public List<DbColumnInfo> Columns { get; set; } = new List<DbColumnInfo>();
    }
}
