/*
 * Answers editor queries about a solution: it gathers the formats set on business entity
 * properties, builds the search operators that fit a data type, and saves a basement call into the
 * solution by name. The operator lists are built fresh on each call from three static,
 * case-insensitive sets of type names, and the extended list adds to the untyped basic list.
 * Saving replaces a call with the same name, compared without case, or adds it at the end.
 */
using Silver.Application;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.ViewModels;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// General editing help: the formats used in a solution, the search operators and saving basement calls.
    /// </summary>
    public class EditorService : IEditorService
    {
        /// <summary>
        /// Number and date types both get the ordering operators and Between; the sets ignore case,
        /// so "INT" counts as a number.
        /// </summary>
        private static readonly HashSet<string> NumberTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "int", "integer", "short", "long", "float", "double", "decimal", "number", "smallint", "bigint", "tinyint", "real", "money", "numeric"
        };

        private static readonly HashSet<string> DateTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "date", "datetime", "time", "datetimeoffset", "datetime2", "smalldatetime", "timestamp"
        };

        private static readonly HashSet<string> TextTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "string", "text", "char", "nchar", "varchar", "nvarchar", "ntext"
        };

        /// <inheritdoc/>
        public List<string> GetAllFormats(SilverSolution solution)
        {
            // The business entity properties carry the formats the editor sets.
            return solution.BusinessEntities
                .SelectMany(be => be.BaseEntity)
                .SelectMany(link => link.Property)
                .Where(p => !string.IsNullOrEmpty(p.Format))
                .Select(p => p.Format)
                .ToList();
        }

        /// <inheritdoc/>
        public List<SilverComboBoxModel> GetSearchOperators(string dataType = null)
        {
            // A null or empty type gives every operator: GetSearchOperators() yields 13 entries,
            // while "varchar" yields 8 (two equality, three text, three closing).
            bool all = string.IsNullOrEmpty(dataType);
            var operators = new List<SilverComboBoxModel>
            {
                new("Equals", "Equal"),
                new("Not equals", "NotEqual")
            };

            if (all || NumberTypes.Contains(dataType) || DateTypes.Contains(dataType))
            {
                operators.Add(new("Greater than", "GreaterThan"));
                operators.Add(new("Greater than or equal", "GreaterThanOrEqual"));
                operators.Add(new("Less than", "LessThan"));
                operators.Add(new("Less than or equal", "LessThanOrEqual"));
                operators.Add(new("Between", "Between"));
            }

            if (all || TextTypes.Contains(dataType))
            {
                operators.Add(new("Contains", "Contains"));
                operators.Add(new("Starts with", "StartsWith"));
                operators.Add(new("Ends with", "EndsWith"));
            }

            // In and the null checks close every list whatever the type, so an unknown type such
            // as "bool" still gets five operators.
            operators.Add(new("In", "In"));
            operators.Add(new("Is null", "IsNull"));
            operators.Add(new("Is not null", "IsNotNull"));
            return operators;
        }

        /// <inheritdoc/>
        public List<SilverComboBoxModel> GetExtendedSearchOperators()
        {
            // Starts from the untyped list of 13 and adds the three negated operators, giving 16.
            var operators = GetSearchOperators();
            operators.Add(new("Does not contain", "NotContains"));
            operators.Add(new("Not in", "NotIn"));
            operators.Add(new("Not between", "NotBetween"));
            return operators;
        }

        /// <inheritdoc/>
        public void ApplyChange(SilverSolution solution, BasementCallEditModel basementCall)
        {
            // BasementCallValue is set on the caller's object before the copy, so the caller sees
            // the same value that is saved.
            basementCall.BasementCallValue = basementCall.Function;
            // The solution keeps the call as it is saved: later edits of the caller's model don't reach it.
            basementCall = new BasementCallEditModel
            {
                Name = basementCall.Name,
                Function = basementCall.Function,
                BasementDomain = basementCall.BasementDomain,
                BasementDomainIdentifier = basementCall.BasementDomainIdentifier,
                BasementCallValue = basementCall.BasementCallValue
            };
            // Names match without case, so saving "GetUser" replaces an existing "getuser" at its
            // position; a new name goes to the end.
            int index = solution.BasementCalls.FindIndex(x => string.Equals(x.Name, basementCall.Name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                solution.BasementCalls.Add(basementCall);
            }
            else
            {
                solution.BasementCalls[index] = basementCall;
            }
        }
    }
}
