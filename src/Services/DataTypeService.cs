using Silver.Application;
using Silver.Models.EditModel;
using Silver.Models.ViewModels;

namespace Silver.Blazor.Editor.Services
{
    /// <summary>
    /// Checks whether the data type of a property suits the database column it is stored in.
    /// </summary>
    public interface IDataTypeService
    {
        /// <summary>
        /// Validates the data type of the property against its column type.
        /// </summary>
        /// <returns>A message that begins with "Invalid" when the data type does not suit the column, else "Valid".</returns>
        string DataTypeValidation(Property property, SilverSolution solution);
    }

    /// <summary>
    /// Checks the data type of a property against its column type, with the same rule as the data type dropdown.
    /// </summary>
    public class DataTypeService : IDataTypeService
    {
        /// <summary>
        /// Gets the data types (texts of <see cref="SilverComboBoxModel.GetListOfTypes"/>) that suit a column type,
        /// as offered by the data type dropdown; null when every type is allowed.
        /// </summary>
        /// <param name="columnType">The database column type.</param>
        private static string[] GetAllowedTypes(string columnType) => columnType?.ToLowerInvariant() switch
        {
            "tinyint" => new[] { "Boolean", "String", "Integer" },
            "uniqueidentifier" => new[] { "uniqueidentifier", "String" },
            "bit" => new[] { "Boolean", "String" },
            "smallint" or "int" or "bigint" => new[] { "Integer", "String" },
            "decimal" or "numeric" or "smallmoney" or "float" or "real" or "money" => new[] { "Float", "String" },
            "smalldatetime" or "datetime" or "datetime2" or "timestamp" => new[] { "Datetime", "String" },
            "date" => new[] { "Date", "String" },
            "time" => new[] { "Time", "String" },
            "char" or "nchar" or "varchar" or "nvarchar" or "text" or "ntext" => new[] { "String" },
            "binary" or "varbinary" or "blob" or "image" or "oledbimage" => new[] { "BLOB" },
            _ => null
        };

        /// <summary>
        /// Validates the data type of the property against its column type.
        /// </summary>
        /// <param name="property">The property to check.</param>
        /// <param name="solution">The solution of the property.</param>
        /// <returns>A message that begins with "Invalid" when the data type does not suit the column, else "Valid".</returns>
        public string DataTypeValidation(Property property, SilverSolution solution)
        {
            // A missing property, column type or data type passes as Valid. property.DataType is
            // reached only when columnType is non-empty, and that needs a non-null property.
            string columnType = property?.DbColumnInfo?.DATA_TYPE?.ToLowerInvariant();
            if (string.IsNullOrEmpty(columnType) || string.IsNullOrEmpty(property.DataType))
                return "Valid";

            // The property keeps the value of a type item; the dropdown's rule is written with the item texts.
            string dataType = SilverComboBoxModel.GetListOfTypes()
                .FirstOrDefault(x => string.Equals(x.StringValue, property.DataType, StringComparison.OrdinalIgnoreCase))?.Text
                ?? property.DataType;
            // Type names compare without regard to case, here and in the allowed list.
            bool isBoolean = string.Equals(dataType, "Boolean", StringComparison.OrdinalIgnoreCase);

            // These Boolean rules run before the allowed list. Tinyint lists Boolean but also
            // needs TreatAsBoolean. Char and nchar list only String, so without the early return a
            // Boolean there would always fail. An unset MaxLength passes.
            if (isBoolean && columnType == "tinyint" && !property.TreatAsBoolean)
                return "Invalid: a Boolean in a tinyint column must be treated as boolean.";
            // A one-character column may hold a Boolean as a flag character.
            if (isBoolean && (columnType == "char" || columnType == "nchar"))
                return property.Input?.MaxLength > 1 ? $"Invalid: a Boolean in a {columnType} column needs a maximum length of 1." : "Valid";

            // GetAllowedTypes returns null for a column type it does not know, and then any data
            // type passes. Example: an int column with Float gives "Invalid: Float does not suit a
            // int column (Integer, String expected)."
            string[] allowed = GetAllowedTypes(columnType);
            if (allowed != null && !allowed.Contains(dataType, StringComparer.OrdinalIgnoreCase))
                return $"Invalid: {dataType} does not suit a {columnType} column ({string.Join(", ", allowed)} expected).";

            return "Valid";
        }
    }
}
