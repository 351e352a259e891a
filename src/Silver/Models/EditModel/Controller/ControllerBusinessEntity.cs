using Newtonsoft.Json;
using Silver.Models.EditModel.BusinessEntity;

namespace Silver.Models.EditModel.Controller
{
    /// <summary>
    /// The business entity a controller works on.
    /// </summary>
    public class ControllerBusinessEntity
    {
        /// <summary>
        /// Gets or sets the business entity name.
        /// </summary>
        public string BusinessEntityName { get; set; }

        /// <summary>
        /// Gets or sets the business entity, found in the solution by <see cref="BusinessEntityName"/>.
        /// </summary>
        [JsonIgnore]
        public BusinessEntityEditModel BusinessEntity { get; set; }
    }
}
