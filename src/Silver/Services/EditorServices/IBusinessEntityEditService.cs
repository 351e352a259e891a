using Silver.Application;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the business entities of a solution.
    /// </summary>
    public interface IBusinessEntityEditService
    {
        /// <summary>
        /// Gets the business entities of the solution.
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <returns>The business entities.</returns>
        List<BusinessEntityEditModel> GetList(SilverSolution solution);
    }
}
