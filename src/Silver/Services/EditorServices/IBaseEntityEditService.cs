using Silver.Application;
using Silver.Models.EditModel;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the base entities of a solution.
    /// </summary>
    public interface IBaseEntityEditService
    {
        /// <summary>
        /// Gets the base entities of the solution.
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <returns>The base entities.</returns>
        List<BaseEntityEditModel> GetBaseEntityList(SilverSolution solution);
    }
}
