/*
 * Lets the user edit and save a basement call (name, function, domain and domain identifier) in a
 * dialog, with custom form validation and clipboard copy of the function text. OnInitialized
 * ensures a model exists and loads the existing calls once. OnParametersSet builds an EditContext
 * whose validation event runs HandleRequestedValidation. SaveBasementCall then clears old
 * messages, validates, applies the change to the Solution, marks it pending and raises OnSave.
 * BCallFunctionViewer turns a function string into HTML spans with argument names highlighted.
 */
using System.Net;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

using Silver.Blazor.Editor.Data;
using Silver.Blazor.ExtendedServices;
using Silver.Models.EditModel.BasementCalls;
using Silver.Services.EditorServices;

using Syncfusion.Blazor.Popups;

namespace Silver.Blazor.Editor.Components.Solution.BasementCalls
{
    public partial class SaveBasementCallComponent : SilverSolutionComponentBase, IDisposable
    {
        [Parameter]
        public BasementCallEditModel BasementCallEditModal { get; set; }
        [Parameter]
        public string CategoryName { get; set; }
        [Parameter]
        public EventCallback<BasementCallEditModel> OnSave { get; set; }
        [Parameter]
        public bool ShowCopyClipBoard { get; set; } = true;
        [Parameter]
        public Action OnClose { get; set; }
        /// <summary>
        /// Visibility of the dialog: OpenModal sets it, while CloseModal, OnModalClose and a
        /// successful save clear it.
        /// </summary>
        public bool IsVisible { get; set; } = false;
        /// <summary>
        /// Shows the copy confirmation inside the dialog; showCopyMessage shows it outside, chosen
        /// by IsVisible in CopyToClipBoard.
        /// </summary>
        private bool showDialogCopyMessage = false;
        private bool showCopyMessage = false;
        EditContext editContext;
        ValidationMessageStore messageStore;
        /// <summary>
        /// Set by SaveBasementCall after each attempt: true when validation failed, false after a
        /// successful save.
        /// </summary>
        bool invalidInput = false;
        /// <summary>
        /// Existing calls used by the duplicate-name check; loaded only once, in OnInitialized.
        /// </summary>
        List<BasementCallEditModel> bCallList { get; set; }
        [Inject]
        private IEditorAppState appState { get; set; }
        [Inject]
        private IEditorService es { get; set; }
        [Inject]
        private IBasementCallEditService bCallService { get; set; }
        [Inject]
        private ISilverJsHandler jsHandler { get; set; }
        protected override void OnInitialized()
        {
            if (BasementCallEditModal == null)
            {
                BasementCallEditModal = new BasementCallEditModel();
            }
            if (bCallList == null)
            {
                bCallList = bCallService.GetList(Solution, false);
            }
        }
        protected override void OnParametersSet()
        {
            if (BasementCallEditModal != null)
            {
                // A new context is built on every parameter update so validation always targets
                // the current model instance.
                editContext = new EditContext(BasementCallEditModal);
                editContext.OnValidationRequested += HandleRequestedValidation;
                messageStore = new ValidationMessageStore(editContext);
                StateHasChanged();
            }
        }
        /// <summary>
        /// Runs inside context.Validate(); any message added here makes Validate return false.
        /// </summary>
        void HandleRequestedValidation(object sender, ValidationRequestedEventArgs args)
        {
            if (string.IsNullOrEmpty(BasementCallEditModal.Name))
            {
                messageStore?.Add(() => BasementCallEditModal.Name, "Name is required");
            }
            if (string.IsNullOrEmpty(BasementCallEditModal.Function))
            {
                messageStore?.Add(() => BasementCallEditModal.Function, "Function is required");
            }
            if (string.IsNullOrEmpty(BasementCallEditModal.BasementDomain))
            {
                messageStore?.Add(() => BasementCallEditModal.BasementDomain, "BasementDomain is required");
            }
            if (string.IsNullOrEmpty(BasementCallEditModal.BasementDomainIdentifier))
            {
                messageStore?.Add(() => BasementCallEditModal.BasementDomainIdentifier, "BasementDomainIdentifier is required");
            }

            // A name counts as a duplicate when it matches an existing name ignoring case and
            // surrounding spaces on the edited name, unless that record's BasementCallValue equals
            // the model's Function.
            if (!string.IsNullOrEmpty(BasementCallEditModal.Name) && bCallList.Any(x => x.Name.ToLower() == BasementCallEditModal.Name.Trim().ToLower() && x.BasementCallValue != BasementCallEditModal.Function))
            {
                messageStore?.Add(() => BasementCallEditModal.Name, "There is another record exists with this name");
            }
        }
        public async Task OnModalClose()
        {
            IsVisible = false;
            // InvokeAsync runs the re-render on the component's dispatcher, so this can be called
            // from outside the render flow before OnClose notifies the parent.
            await InvokeAsync(StateHasChanged);
            OnClose?.Invoke();
        }
        /// <summary>
        /// The confirmation flag stays on for two seconds after the copy finishes.
        /// </summary>
        private async Task CopyToClipBoard()
        {
            if (IsVisible)
            {
                showDialogCopyMessage = true;
                await jsHandler.CopyToClipboard(BasementCallEditModal.Function);
                await Task.Delay(2000);
                showDialogCopyMessage = false;
            }
            else
            {
                showCopyMessage = true;
                await jsHandler.CopyToClipboard(BasementCallEditModal.Function);
                await Task.Delay(2000);
                showCopyMessage = false;
            }
        }
        private async Task SaveBasementCall(EditContext context)
        {
            // Clearing first stops messages from an earlier attempt from making this validation
            // fail.
            messageStore?.Clear();
            if (context.Validate())
            {
                // Trimming happens only after validation passes, so the null checks above already
                // ruled out null Name and Function.
                BasementCallEditModal.Name = BasementCallEditModal.Name.Trim();
                BasementCallEditModal.Function = BasementCallEditModal.Function.Trim();
                es.ApplyChange(Solution, BasementCallEditModal);
                // Calls GetList again with true after the change; the returned list is not stored
                // in bCallList.
                bCallService.GetList(Solution, true);
                appState.AddPendingSolution(Solution);
                await OnSave.InvokeAsync(BasementCallEditModal);
                invalidInput = false;
                IsVisible = false;
            }
            else
            {
                invalidInput = true;
            }           
        }
        public void OpenModal()
        {
            IsVisible = true;
            StateHasChanged();
        }
        public void CloseModal()
        {
            IsVisible = false;
            StateHasChanged();
        }
        /// <summary>
        /// Example: "Fn(a:b,c:d)" splits into "Fn", "a:b", "c:d", giving bcal Fn, a, b, c, d and
        /// output Fn ( a : b , c : d ), with a and c in text-danger spans. Null or empty input
        /// returns an empty string.
        /// </summary>
        public string BCallFunctionViewer(string functionString)
        {
            List<string> bcal = new List<string>();
            List<string> fnSplited = new List<string>();
            string Fstr = "";
            char[] separator = { '(', ',', ')' };
            if (!string.IsNullOrEmpty(functionString))
            {
                fnSplited = functionString.Split(separator, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            if (fnSplited.Count > 0)
            {
                foreach (var f in fnSplited)
                {
                    // Pieces are compared by value, so any piece equal to the first one is added
                    // whole rather than split on ':'.
                    if (f == fnSplited[0])
                    {
                        bcal.Add(fnSplited[0]);
                    }
                    if (f != fnSplited[0])
                    {
                        // Each remaining piece adds its name and value as two entries, which keeps
                        // names at odd indices and values at even ones.
                        bcal.AddRange(f.Split(":").ToList());
                    }
                }
            }
            if (bcal.Count > 0)
            {
                // Every entry is HTML-encoded before being wrapped, so user text cannot add
                // markup.
                for (int i = 0; i < bcal.Count; i++)
                {
                    if (i == 0)
                    {
                        Fstr += "<span>" + WebUtility.HtmlEncode(bcal[i]) + "</span>";
                        Fstr += "<span>(</span>";
                    }
                    if (i % 2 != 0 && i != 0)
                    {
                        Fstr += "<span class='text-danger'>" + WebUtility.HtmlEncode(bcal[i]) + "</span>";
                        Fstr += "<span>:</span>";
                    }
                    if (i % 2 == 0 && i != 0)
                    {
                        Fstr += "<span>" + WebUtility.HtmlEncode(bcal[i]) + "</span>";
                        // The comma is written only between pairs, not after the last value.
                        if (i != bcal.Count - 1)
                        {
                            Fstr += "<span>,</span>";
                        }
                    }
                    // The closing parenthesis is written after whatever the final entry is, even
                    // when bcal holds just the function name.
                    if (i == bcal.Count - 1)
                    {
                        Fstr += "<span>)</span>";
                    }
                }
            }
            return Fstr;
        }
        public void Dispose()
        {
            // Unhooks the handler from the context built in the latest OnParametersSet call.
            editContext.OnValidationRequested -= HandleRequestedValidation;
        }
    }
}
