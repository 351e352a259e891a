using Silver.Application;
using Silver.Models.EditModel;
using Silver.Models.ViewModels;
using Silver.Blazor.Editor.Data;
using Silver.Configuration;
using Silver.Models;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

namespace Silver.Blazor.Editor.Services
{
    public interface IDomainService
    {
        List<string> GetAvailableDomainNames(SilverSolution solution);
        List<SilverComboBoxModel> GetAvailableDomains(SilverSolution solution);
        Task<List<Property>> GetAvailablePropertyListAsync(SilverSolution solution, BaseEntityEditModel baseEntity);
        List<string> GetDomainsIdentifiers(SilverSolution solution, string domainName);
        List<OleDBEditModel> GetOldbDomainList(SilverSolution silverSolution);
        List<OdataEditModel> GetOdataDomainList(SilverSolution silverSolution);
        List<OleDBEditModel> GetOldbDomainList(string solutionId);
        List<DbTableInfo> GetOledbDataBaseTableSchema(string connectionString);
    }

    /// <summary>
    /// Reads the basement domains (OleDB and OData) that a solution's configuration declares.
    /// </summary>
    public class DomainService : IDomainService
    {
        /// <summary>Kind shown as group for OleDB domains.</summary>
        public const string OleDbKind = "OleDB";
        /// <summary>Kind shown as group for OData domains.</summary>
        public const string ODataKind = "OData";

        /// <summary>
        /// Gets the names of every domain of the solution.
        /// </summary>
        public List<string> GetAvailableDomainNames(SilverSolution solution)
        {
            return GetAvailableDomains(solution).Select(x => x.Text).ToList();
        }

        /// <summary>
        /// Gets one combo box item per domain: text and value its name, grouped by its kind.
        /// </summary>
        public List<SilverComboBoxModel> GetAvailableDomains(SilverSolution solution)
        {
            // OleDB domains come first, then OData. A name used by both kinds appears twice, and
            // GetAvailableDomainNames keeps that order and the duplicates.
            return GetOldbDomainList(solution).Select(x => new SilverComboBoxModel(x.Name, x.Name, OleDbKind))
                .Concat(GetOdataDomainList(solution).Select(x => new SilverComboBoxModel(x.Name, x.Name, ODataKind)))
                .ToList();
        }

        /// <summary>
        /// Gets the properties of a base entity.
        /// </summary>
        public Task<List<Property>> GetAvailablePropertyListAsync(SilverSolution solution, BaseEntityEditModel baseEntity)
        {
            // Returns the entity's own list, not a copy, so changes made by the caller reach the
            // base entity.
            return Task.FromResult(baseEntity?.Properties?.Property ?? new List<Property>());
        }

        /// <summary>
        /// Gets the identifiers of the named domain; empty when the name is empty or unknown.
        /// </summary>
        public List<string> GetDomainsIdentifiers(SilverSolution solution, string domainName)
        {
            if (string.IsNullOrEmpty(domainName))
                return new List<string>();

            // An OleDB domain wins over an OData domain of the same name. The search also falls
            // through to OData when the OleDB match has null Identifiers. Names compare
            // case-sensitively.
            var identifiers = GetOldbDomainList(solution).FirstOrDefault(x => x.Name == domainName)?.Identifiers
                ?? GetOdataDomainList(solution).FirstOrDefault(x => x.Name == domainName)?.Identifiers;
            // ToList gives the caller a new list and leaves the domain's identifiers untouched.
            return identifiers?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Gets the OleDB domains of the solution.
        /// </summary>
        public List<OleDBEditModel> GetOldbDomainList(SilverSolution silverSolution)
        {
            return silverSolution?.Configuration?.OleDBDomains ?? new List<OleDBEditModel>();
        }

        /// <summary>
        /// Gets the OData domains of the solution.
        /// </summary>
        public List<OdataEditModel> GetOdataDomainList(SilverSolution silverSolution)
        {
            return silverSolution?.Configuration?.OdataDomains ?? new List<OdataEditModel>();
        }

        /// <summary>
        /// Gets the OleDB domains of the solution configuration with the given ID in the application configuration.
        /// </summary>
        public List<OleDBEditModel> GetOldbDomainList(string solutionId)
        {
            // A missing application configuration, solution list or matching solution ID yields an
            // empty list.
            return SilverApplicationConfiguration.StaticApplicationConfiguration?.Solutions?
                .FirstOrDefault(x => x.ID == solutionId)?.OleDBDomains ?? new List<OleDBEditModel>();
        }

        /// <summary>
        /// Reads the tables of an OleDB data source and their columns (OleDB is available on Windows only).
        /// </summary>
        public List<DbTableInfo> GetOledbDataBaseTableSchema(string connectionString)
        {
#pragma warning disable CA1416 // System.Data.OleDb runs on Windows only
            var tables = new List<DbTableInfo>();
            // Open and schema errors propagate to the caller. The using declaration closes the
            // connection on every path.
            using var connection = new OleDbConnection(connectionString);
            connection.Open();

            // The restrictions are catalog, schema, table name and table type. "TABLE" leaves out
            // views and system tables.
            DataTable tableRows = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            foreach (DataRow tableRow in tableRows.Rows)
            {
                var table = new DbTableInfo { TableName = tableRow["TABLE_NAME"].ToString(), Columns = new List<DbColumnInfo>() };
                // Columns are restricted by table name only, in any catalog or schema.
                DataTable columnRows = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, table.TableName, null });
                // Schema rows carry no guaranteed order. Sorting by ORDINAL_POSITION keeps the
                // table's column order.
                foreach (DataRow columnRow in columnRows.Rows.Cast<DataRow>().OrderBy(x => Convert.ToInt64(x["ORDINAL_POSITION"])))
                {
                    // Missing flags count as 0, so a string or binary column maps to its
                    // variable-length name, such as nvarchar.
                    long flags = columnRow["COLUMN_FLAGS"] is DBNull ? 0 : Convert.ToInt64(columnRow["COLUMN_FLAGS"]);
                    table.Columns.Add(new DbColumnInfo
                    {
                        COLUMN_NAME = columnRow["COLUMN_NAME"].ToString(),
                        DATA_TYPE = GetDataTypeName((OleDbType)Convert.ToInt32(columnRow["DATA_TYPE"]), flags)
                    });
                }
                tables.Add(table);
            }

            return tables;
#pragma warning restore CA1416
        }

        /// <summary>
        /// Gets the database type name (as the data type dropdown knows them) of an OleDB column type.
        /// </summary>
        /// <param name="type">The OleDB type of the column.</param>
        /// <param name="flags">The column flags (0x10 fixed length, 0x80 long).</param>
        private static string GetDataTypeName(OleDbType type, long flags)
        {
            // Long takes precedence over fixed length. For WChar, flags 0x90 give ntext, 0x10
            // gives nchar and 0 gives nvarchar.
            bool fixedLength = (flags & 0x10) != 0, isLong = (flags & 0x80) != 0;
#pragma warning disable CA1416 // System.Data.OleDb runs on Windows only
            // Other types fall back to the lowercased enum name, such as "variant".
            // DataTypeValidation has no rule for such names and accepts every data type.
            return type switch
            {
                OleDbType.TinyInt or OleDbType.UnsignedTinyInt => "tinyint",
                OleDbType.SmallInt or OleDbType.UnsignedSmallInt => "smallint",
                OleDbType.Integer or OleDbType.UnsignedInt => "int",
                OleDbType.BigInt or OleDbType.UnsignedBigInt => "bigint",
                OleDbType.Boolean => "bit",
                OleDbType.Decimal or OleDbType.Numeric or OleDbType.VarNumeric => "decimal",
                OleDbType.Currency => "money",
                OleDbType.Double => "float",
                OleDbType.Single => "real",
                OleDbType.Date or OleDbType.DBTimeStamp or OleDbType.Filetime => "datetime",
                OleDbType.DBDate => "date",
                OleDbType.DBTime => "time",
                OleDbType.Guid => "uniqueidentifier",
                OleDbType.Char or OleDbType.VarChar or OleDbType.LongVarChar => isLong ? "text" : fixedLength ? "char" : "varchar",
                OleDbType.WChar or OleDbType.VarWChar or OleDbType.LongVarWChar or OleDbType.BSTR => isLong ? "ntext" : fixedLength ? "nchar" : "nvarchar",
                OleDbType.Binary or OleDbType.VarBinary or OleDbType.LongVarBinary => isLong ? "image" : fixedLength ? "binary" : "varbinary",
                _ => type.ToString().ToLowerInvariant()
            };
#pragma warning restore CA1416
        }
    }
}
