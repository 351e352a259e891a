namespace Silver.Models.Actions
{
    /// <summary>
    /// The kinds of action variables.
    /// </summary>
    public enum ActionVariableTypes
    {
        /// <summary>A collection of records.</summary>
        Collection,
        /// <summary>A single data value or record.</summary>
        Data,
        /// <summary>A collection of files.</summary>
        FileCollection
    }
}
