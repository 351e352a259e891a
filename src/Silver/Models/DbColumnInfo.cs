namespace Silver.Models
{
    /// <summary>
    /// A database column as read from the schema.
    /// </summary>
    public class DbColumnInfo
    {
        /// <summary>
        /// Gets or sets the column name.
        /// </summary>
        public string COLUMN_NAME { get; set; }

        /// <summary>
        /// Gets or sets the database type of the column (for example nvarchar, int, bit).
        /// </summary>
        public string DATA_TYPE { get; set; }
    }
}
