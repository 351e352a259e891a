namespace Silver.Application
{
    /// <summary>
    /// The running Silver application instance held by the editor state.
    /// </summary>
    public class SilverApplication
    {
    }
}
