using Newtonsoft.Json;

namespace Silver.Models.EditModel.BusinessEntity
{
    /// <summary>
    /// A business entity: a name and the base entities it links, each with its properties.
    /// </summary>
    public class BusinessEntityEditModel : IBaseEditModel
    {
        private string name;
        private ChangeTracker changeTracker;

        /// <summary>
        /// Gets or sets the business entity name. Setting a new name tells the tracker.
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                {
                    name = value;
                    changeTracker?.MarkChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the linked base entities (the one whose Behaviour is "Main" first).
        /// </summary>
        public List<BusinessEntityBaseEntity> BaseEntity { get; set; } = new List<BusinessEntityBaseEntity>();

        /// <inheritdoc/>
        [JsonIgnore]
        public IChangeTracker ChangeTracker => changeTracker;

        /// <inheritdoc/>
        public void AttachTracker(ChangeTracker tracker)
        {
            changeTracker = tracker;
        }

        /// <summary>
        /// Finds a property by name: "Prop" in the link whose Behaviour is "Main", "Base.Prop" in the link named Base.
        /// Names are compared without case.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The property, or null when there is none.</returns>
        public Silver.Models.EditModel.Property GetBaseProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            int dot = propertyName.IndexOf('.');
            BusinessEntityBaseEntity link = dot < 0
                ? BaseEntity.FirstOrDefault(b => b.Behaviour == "Main")
                : BaseEntity.FirstOrDefault(b => string.Equals(b.Name, propertyName[..dot], StringComparison.OrdinalIgnoreCase));
            string propName = dot < 0 ? propertyName : propertyName[(dot + 1)..];

            return link?.Property.FirstOrDefault(p => string.Equals(p.BaseEntityPropertyName, propName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
