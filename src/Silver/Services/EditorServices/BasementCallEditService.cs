using System.Runtime.CompilerServices;
using Silver.Application;
using Silver.Models.EditModel.BasementCalls;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the basement calls of a solution. The list read from a solution is kept
    /// and read again from the solution when asked for with refresh.
    /// </summary>
    public class BasementCallEditService : IBasementCallEditService
    {
        private readonly ConditionalWeakTable<SilverSolution, List<BasementCallEditModel>> lists = new();

        /// <inheritdoc/>
        public List<BasementCallEditModel> GetList(SilverSolution solution, bool refresh)
        {
            bool read = false;
            var list = lists.GetValue(solution, s =>
            {
                read = true;
                return new List<BasementCallEditModel>(s.BasementCalls);
            });

            if (refresh && !read)
            {
                list.Clear();
                list.AddRange(solution.BasementCalls);
            }

            return list;
        }
    }
}
