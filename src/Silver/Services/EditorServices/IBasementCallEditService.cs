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
        /// <param name="refresh">True when the caller wants the calls as the solution holds them now (the list is always the solution's own).</param>
        /// <returns>The basement calls.</returns>
        List<BasementCallEditModel> GetList(SilverSolution solution, bool refresh);
    }
}
