using Newtonsoft.Json;

namespace Silver.Models.EditModel
{
    /// <summary>
    /// A model (entity, controller, lookup...) in a tree of dependencies that can be selected with its children.
    /// </summary>
    public class SilverDependencyEditModel
    {
        /// <summary>
        /// Gets or sets the kind of the model.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the model name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the model is selected.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the model is selected because its parent is.
        /// </summary>
        public bool IsSelectedByParent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the model is selected in another branch.
        /// </summary>
        public bool IsSelectedSomewhereElse { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether only some children are selected.
        /// </summary>
        public bool Indeterminate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the model is suggested for selection.
        /// </summary>
        public bool IsSuggestedForSelection { get; set; }

        /// <summary>
        /// Gets or sets the names of the controllers that use the model.
        /// </summary>
        public List<string> UsedInControllers { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the models this one depends on.
        /// </summary>
        public List<SilverDependencyEditModel> Dependencies { get; set; } = new List<SilverDependencyEditModel>();

        /// <summary>
        /// Gets or sets the model itself.
        /// </summary>
        [JsonIgnore]
        public object Model { get; set; }

        /// <summary>
        /// Selects or unselects the model and all its dependencies; the dependencies are marked as selected by their parent.
        /// </summary>
        /// <param name="selected">Whether to select.</param>
        public void ToggleChildren(bool selected)
        {
            IsSelected = selected;
            foreach (var child in Dependencies)
            {
                child.IsSelectedByParent = selected;
                child.ToggleChildren(selected);
            }
        }
    }
}
