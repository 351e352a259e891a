using Silver.Configuration;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.Controller;
using Silver.Models.EditModel.Lookup;
using Silver.Models.Template;

namespace Silver.Application
{
    /// <summary>
    /// A Silver solution: its configuration and every model the editor works on.
    /// Loaded from and saved to JSON.
    /// </summary>
    public class SilverSolution
    {
        /// <summary>
        /// Gets or sets the solution configuration (id, name, directories, authorizations, domains).
        /// </summary>
        public SilverSolutionConfiguration Configuration { get; set; } = new SilverSolutionConfiguration();

        /// <summary>
        /// Gets or sets the business entities used as access controllers of the solution.
        /// </summary>
        public SolutionAccessControllers AccessControllers { get; set; } = new SolutionAccessControllers();

        /// <summary>
        /// Gets or sets the business entities.
        /// </summary>
        public List<BusinessEntityEditModel> BusinessEntities { get; set; } = new List<BusinessEntityEditModel>();

        /// <summary>
        /// Gets or sets the base entities.
        /// </summary>
        public List<BaseEntityEditModel> BaseEntities { get; set; } = new List<BaseEntityEditModel>();

        /// <summary>
        /// Gets or sets the business controllers.
        /// </summary>
        public List<BusinessControllerEditModel> Controllers { get; set; } = new List<BusinessControllerEditModel>();

        /// <summary>
        /// Gets or sets the lookups.
        /// </summary>
        public List<LookUpEditModel> Lookups { get; set; } = new List<LookUpEditModel>();

        /// <summary>
        /// Gets or sets the basement calls.
        /// </summary>
        public List<BasementCallEditModel> BasementCalls { get; set; } = new List<BasementCallEditModel>();

        /// <summary>
        /// Gets or sets the template configurations (cards).
        /// </summary>
        public SolutionConfigurations SolutionConfigurations { get; set; } = new SolutionConfigurations();
    }
}
