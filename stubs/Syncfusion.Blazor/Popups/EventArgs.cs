// Stand-in for Syncfusion Blazor, written from the callers in src/: the SfDialog event arguments.
namespace Syncfusion.Blazor.Popups;

/// <summary>DialogEvents.OnClose: raised before the dialog closes; Cancel keeps it open.</summary>
public class BeforeCloseEventArgs
{
    public bool Cancel { get; set; }
}

/// <summary>DialogEvents.OnOverlayModalClick: the modal overlay was clicked.</summary>
public class OverlayModalClickEventArgs
{
}

/// <summary>DialogEvents.Closed: the dialog has closed.</summary>
public class CloseEventArgs
{
}
