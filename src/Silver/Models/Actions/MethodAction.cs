namespace Silver.Models.Actions
{
    /// <summary>
    /// A controller method that a method caller action can call.
    /// </summary>
    public class MethodAction
    {
    }
}
