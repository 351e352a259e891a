namespace Silver.Services
{
    /// <summary>
    /// Service cascaded to the dependency editor rows.
    /// </summary>
    public interface IEntityDependencyService
    {
    }
}
