using Silver.Application;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.ViewModels;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// General editing help: the formats used in a solution, the search operators and saving basement calls.
    /// </summary>
    public interface IEditorService
    {
        /// <summary>
        /// Gets the format of every business entity property of the solution that has one (repeats kept).
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <returns>The formats.</returns>
        List<string> GetAllFormats(SilverSolution solution);

        /// <summary>
        /// Gets the comparison operators that fit a data type; all of them when no type is given.
        /// </summary>
        /// <param name="dataType">The data type code (for example "int", "string", "datetime").</param>
        /// <returns>The operators: Text to show, Value to store.</returns>
        List<SilverComboBoxModel> GetSearchOperators(string dataType = null);

        /// <summary>
        /// Gets all search operators plus the negated ones offered by the constraint editor.
        /// </summary>
        /// <returns>The operators.</returns>
        List<SilverComboBoxModel> GetExtendedSearchOperators();

        /// <summary>
        /// Adds a basement call to the solution, or replaces the call of the same name.
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <param name="basementCall">The basement call.</param>
        void ApplyChange(SilverSolution solution, BasementCallEditModel basementCall);
    }
}
