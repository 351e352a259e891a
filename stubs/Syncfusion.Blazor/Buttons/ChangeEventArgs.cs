// Stand-in for Syncfusion Blazor, written from the callers in src/: SfCheckBox ValueChange arguments.
namespace Syncfusion.Blazor.Buttons;

public class ChangeEventArgs<T>
{
    public T Checked { get; set; }
}
