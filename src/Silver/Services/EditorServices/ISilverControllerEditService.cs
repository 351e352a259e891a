using Silver.Application;
using Silver.Models.EditModel.Controller;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Gives the business controllers of a solution.
    /// </summary>
    public interface ISilverControllerEditService
    {
        /// <summary>
        /// Gets the controllers of the solution, each with its business entity filled in.
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <returns>The controllers.</returns>
        List<BusinessControllerEditModel> GetControllersList(SilverSolution solution);
    }
}
