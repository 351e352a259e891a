using Silver.Application;
using Silver.Models.EditModel.BasementCalls;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the basement calls of a solution: its own list, so a refresh always finds what the solution holds.
    /// </summary>
    public class BasementCallEditService : IBasementCallEditService
    {
        /// <inheritdoc/>
        public List<BasementCallEditModel> GetList(SilverSolution solution, bool refresh)
        {
            // The solution must not be null. Whatever refresh holds, the result is what
            // BasementCalls gives now.
            return solution.BasementCalls;
        }
    }
}
