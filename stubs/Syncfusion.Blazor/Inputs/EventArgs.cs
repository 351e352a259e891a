// Stand-in for Syncfusion Blazor, written from the callers in src/: the Inputs event arguments and FloatLabelType.
namespace Syncfusion.Blazor.Inputs;

/// <summary>SfTextBox ValueChange: the committed text.</summary>
public class ChangedEventArgs
{
    public string Value { get; set; }
}

/// <summary>SfTextBox Input: the text after each keystroke.</summary>
public class InputEventArgs
{
    public string Value { get; set; }
}

public enum FloatLabelType
{
    Never,
    Auto
}
