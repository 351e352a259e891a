/*
 * Returns the solution's own controller list after linking each controller to the business entity
 * named in its SilverBusinessEntity, creating that holder when it is null. The name match is exact
 * and case-sensitive, and a name with no match sets BusinessEntity to null.
 */
using Silver.Application;
using Silver.Models.EditModel.Controller;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the business controllers of a solution.
    /// </summary>
    public class SilverControllerEditService : ISilverControllerEditService
    {
        /// <inheritdoc/>
        public List<BusinessControllerEditModel> GetControllersList(SilverSolution solution)
        {
            foreach (var controller in solution.Controllers)
            {
                controller.SilverBusinessEntity ??= new ControllerBusinessEntity();
                controller.SilverBusinessEntity.BusinessEntity = solution.BusinessEntities
                    .FirstOrDefault(be => be.Name == controller.SilverBusinessEntity.BusinessEntityName);
            }

            return solution.Controllers;
        }
    }
}
