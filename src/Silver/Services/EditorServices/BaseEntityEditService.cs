using Silver.Application;
using Silver.Models.EditModel;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the base entities of a solution.
    /// </summary>
    public class BaseEntityEditService : IBaseEntityEditService
    {
        /// <inheritdoc/>
        public List<BaseEntityEditModel> GetBaseEntityList(SilverSolution solution)
        {
            // The solution must not be null; a null solution throws NullReferenceException here.
            return solution.BaseEntities;
        }
    }
}
