namespace Silver.Models.EditModel.Controller
{
    /// <summary>
    /// A business controller: the methods working on one business entity.
    /// </summary>
    public class BusinessControllerEditModel
    {
        /// <summary>
        /// Gets or sets the controller name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the icon class.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the level ("System" for controllers of the system).
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// Gets or sets the business entity of the controller.
        /// </summary>
        public ControllerBusinessEntity SilverBusinessEntity { get; set; } = new ControllerBusinessEntity();
    }
}
