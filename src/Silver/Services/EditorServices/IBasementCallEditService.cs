using Silver.Application;
using Silver.Models.EditModel.BasementCalls;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the basement calls of a solution.
    /// </summary>
    public interface IBasementCallEditService
    {
        /// <summary>
        /// Gets the basement calls of the solution.
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <param name="refresh">True to read the calls from the solution again instead of the list read before.</param>
        /// <returns>The basement calls.</returns>
        List<BasementCallEditModel> GetList(SilverSolution solution, bool refresh);
    }
}
