using Silver.Application;
using Silver.Models.EditModel.Lookup;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the lookups of a solution.
    /// </summary>
    public class LookupEditService : ILookupEditService
    {
        /// <inheritdoc/>
        public List<LookUpEditModel> GetLookups(SilverSolution solution)
        {
            return solution.Lookups;
        }
    }
}
