namespace Silver.Models.Actions
{
    /// <summary>
    /// Describes a variable an action provides.
    /// </summary>
    public class ActionVariableMeta
    {
        /// <summary>
        /// Gets or sets the variable id.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the variable name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the kind of variable: a name of <see cref="ActionVariableTypes"/> ("Collection", "Data", "FileCollection").
        /// </summary>
        public string Variable { get; set; }

        /// <summary>
        /// Gets or sets the data type of the variable.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the file type when the variable holds a file (for example json, xml, html).
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets the id of the action that provides the variable.
        /// </summary>
        public string SourceActionId { get; set; }

        /// <summary>
        /// Gets or sets the name of the action that provides the variable.
        /// </summary>
        public string SourceAction { get; set; }
    }
}
