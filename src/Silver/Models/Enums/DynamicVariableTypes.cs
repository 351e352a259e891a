namespace Silver.Models.Enums
{
    /// <summary>
    /// The languages a dynamic variable value can be written in.
    /// </summary>
    public enum DynamicVariableTypes
    {
        /// <summary>Plain text with variables.</summary>
        STRING,
        /// <summary>JSON.</summary>
        JSON,
        /// <summary>XML.</summary>
        XML,
        /// <summary>HTML.</summary>
        HTML,
        /// <summary>SCSS.</summary>
        SCSS,
        /// <summary>CSS.</summary>
        CSS
    }
}
