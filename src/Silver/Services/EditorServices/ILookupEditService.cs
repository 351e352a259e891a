using Silver.Application;
using Silver.Models.EditModel.Lookup;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the lookups of a solution.
    /// </summary>
    public interface ILookupEditService
    {
        /// <summary>
        /// Gets the lookups of the solution.
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <returns>The lookups.</returns>
        List<LookUpEditModel> GetLookups(SilverSolution solution);
    }
}
