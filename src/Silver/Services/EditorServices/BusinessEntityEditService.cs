using Silver.Application;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the business entities of a solution.
    /// </summary>
    public class BusinessEntityEditService : IBusinessEntityEditService
    {
        /// <inheritdoc/>
        public List<BusinessEntityEditModel> GetList(SilverSolution solution)
        {
            // The solution must not be null, or reading BusinessEntities throws
            // NullReferenceException.
            return solution.BusinessEntities;
        }
    }
}
