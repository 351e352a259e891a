namespace Silver.Models.SilverModels
{
    /// <summary>
    /// Where the value of a <see cref="SilverParameter"/> comes from.
    /// </summary>
    public enum SilverParameterType
    {
        /// <summary>A text with dynamic variables.</summary>
        DynamicVariable,
        /// <summary>A variable of an earlier action.</summary>
        IncomingVariables,
        /// <summary>A property of the business entity.</summary>
        BusinessEntity,
        /// <summary>A business entity of a list.</summary>
        BusinessEntityList,
        /// <summary>An item of a SBEL list.</summary>
        SbelList,
        /// <summary>A basement call.</summary>
        BasementCall,
        /// <summary>A security property of the logged-in user.</summary>
        Security,
        /// <summary>A constant value.</summary>
        Constant,
        /// <summary>A property.</summary>
        Property
    }
}
