// Stand-in for Syncfusion Blazor, written from the callers in src/: the DropDowns event arguments and FilterType.
namespace Syncfusion.Blazor.DropDowns;

/// <summary>Raised before an item is chosen; setting Cancel keeps the old value.</summary>
public class SelectEventArgs<T>
{
    public T ItemData { get; set; }
    public bool Cancel { get; set; }
}

/// <summary>Raised after the value changed.</summary>
public class ChangeEventArgs<TValue, TItem>
{
    public TValue Value { get; set; }
    public TItem ItemData { get; set; }
}

/// <summary>Raised while the user types a filter; with PreventDefaultAction the handler filters through FilterAsync.</summary>
public class FilteringEventArgs
{
    public string Text { get; set; }
    public bool PreventDefaultAction { get; set; }
}

/// <summary>Popup open/close arguments (named in src/ only as a type).</summary>
public class PopupEventArgs
{
}

public enum FilterType
{
    StartsWith,
    Contains
}
