// Stand-in for Syncfusion Blazor, written from the callers in src/: SplitButtonEvents.ItemSelected arguments.
namespace Syncfusion.Blazor.SplitButtons;

public class MenuEventArgs
{
    public DropDownMenuItem Item { get; set; }
}
