/*
 * Debounces text input: each change restarts a one-shot timer, and only when it elapses is the
 * current search text sent through OnSearchResult. Clicking the search icon appended to the
 * textbox sends the text at once by the same route. Dispose unhooks the handler and releases the
 * timer, and it ignores repeat calls.
 */
using System.Timers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Timer = System.Timers.Timer;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;

namespace Silver.Blazor.Editor.Components.General;

public partial class SearchBoxComponent : SilverSolutionComponentBase, IDisposable
{
   #region Properties

   [Parameter] public EventCallback<string> OnSearchResult { get; set; }

   [Parameter] public int SearchTime { get; set; } = 500;

   #endregion

   #region Local Variable

   private SfTextBox SFTextbox;
   private string searchItem = "";
   private Timer Timer;
   private bool timerSubscribed;
   private bool disposed;

   #endregion

   protected override void OnInitialized()
   {
       if (Timer != null)
       {
       }
       else
       {
           // SearchTime is read only here, so changing it after initialization does not change the
           // delay.
           Timer = new Timer(SearchTime);
           Timer.Elapsed += TimerElapsed;
           timerSubscribed = true;

           // Fires once per start, giving one search per pause in typing.
           Timer.AutoReset = false;
       }
   }

   private void TimerElapsed(object sender, ElapsedEventArgs args)
   {
       // Elapsed is raised on a thread-pool thread, so the work is moved onto the component's
       // dispatcher.
       InvokeAsync(OnTimeElapsed);
   }

   private async Task OnTimeElapsed()
   {
       // Stopping here also cancels a pending countdown when the icon triggers the search, so the
       // text is not sent a second time.
       Timer.Stop();
       await OnSearchResult.InvokeAsync(searchItem);
   }

   private void SearchBarIcon(object obj)
   {
       EventCallback<MouseEventArgs> btn = EventCallback.Factory.Create<MouseEventArgs>(this, SearchClicked);
       SFTextbox.AddIconAsync("append", "fa fa-search", new() { { "onclick", btn } });
   }

   private async Task SearchClicked()
   {
       await OnTimeElapsed();
   }

   private void OnChange()
   {
       // Restarting resets the countdown; with the default 500 ms, typing every 300 ms sends
       // nothing until 500 ms after the last change.
       Timer.Stop();
       Timer.Start();
   }

   #region Dispose

   /// <inheritdoc />
   public void Dispose()
   {
       if (disposed)
       {
           return;
       }

       // Set before cleanup so a second call returns at once.
       disposed = true;

       if (Timer == null)
       {
           return;
       }

       if (timerSubscribed)
       {
           Timer.Elapsed -= TimerElapsed;
           timerSubscribed = false;
       }

       Timer.Dispose();
   }

   #endregion
}
