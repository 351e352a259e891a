// Stand-in for Syncfusion Blazor, written from the callers in src/: MenuItem, which src/ names only as a type.
namespace Syncfusion.Blazor.Navigations;

public class MenuItem
{
    public string Id { get; set; }
    public string Text { get; set; }
}
