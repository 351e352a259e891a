namespace Silver.Models.EditModel
{
    /// <summary>
    /// A property of an entity: its data type, keys, storage, input and search settings and database column.
    /// </summary>
    public class Property
    {
        private string dataType;
        private bool treatAsBoolean;

        /// <summary>
        /// Gets or sets the data type code (for example string, int, bool, oledbimage).
        /// Changing it asks the views to revalidate.
        /// </summary>
        public string DataType
        {
            get => dataType;
            set { if (dataType != value) { dataType = value; RevalidateRequested?.Invoke(); } }
        }

        /// <summary>
        /// Gets or sets the name of the property in the base entity.
        /// </summary>
        public string BaseEntityPropertyName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a value is required.
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property is part of the primary key.
        /// </summary>
        public bool PrimaryKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the database generates the value.
        /// </summary>
        public bool IsIdentity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a tinyint column is treated as a boolean.
        /// Changing it asks the views to revalidate.
        /// </summary>
        public bool TreatAsBoolean
        {
            get => treatAsBoolean;
            set { if (treatAsBoolean != value) { treatAsBoolean = value; RevalidateRequested?.Invoke(); } }
        }

        /// <summary>
        /// Gets or sets where the file of the property is stored (for example FileServer).
        /// </summary>
        public string DataStorageType { get; set; }

        /// <summary>
        /// Gets or sets the name of the property that holds the storage of the file.
        /// </summary>
        public string DataStorage { get; set; }

        /// <summary>
        /// Gets or sets the display format (mask).
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the database column of the property.
        /// </summary>
        public DbColumnInfo DbColumnInfo { get; set; } = new DbColumnInfo();

        /// <summary>
        /// Gets or sets the input settings.
        /// </summary>
        public PropertyInput Input { get; set; } = new PropertyInput();

        /// <summary>
        /// Gets or sets the search settings.
        /// </summary>
        public PropertySearch Search { get; set; } = new PropertySearch();

        /// <summary>
        /// Raised when a change of the property asks the views to revalidate it.
        /// </summary>
        public event Action RevalidateRequested;
    }
}
