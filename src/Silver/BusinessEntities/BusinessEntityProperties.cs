namespace Silver.BusinessEntities
{
    /// <summary>
    /// A list of business entity properties.
    /// </summary>
    public class BusinessEntityProperties : List<BusinessEntityProperty>
    {
    }
}
