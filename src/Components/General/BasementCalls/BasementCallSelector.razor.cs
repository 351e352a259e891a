/*
 * Renders a filterable combo box of the solution's basement calls that also accepts typed text,
 * next to a save panel for entering a new basement call. The list is loaded from the edit service
 * at initialization, minus any excluded names, and is reloaded after the save panel reports a
 * save. Each keystroke runs the new-value check, which shows the save panel only when the text
 * matches no listed entry and BasementValidator accepts it. Picking an entry writes its GroupBy
 * value into Value, which passes the change to the parent through ValueChanged, and then signals
 * the injected app state.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.General;
using Silver.Blazor.Editor.Components.Solution.BasementCalls;
using Silver.Blazor.Editor.Data;
using Silver.Models.EditModel.BasementCalls;
using Silver.Models.EditModel.Lookup;
using Silver.Models.ViewModels;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.General.BasementCalls
{
    public class BasementCallSelector : SilverSolutionComponentBase

    {

        [Parameter]
        public string CssClass { get; set; }

        [Parameter]
        public bool Invalid { get; set; }

        /// <summary>
        /// Two-way bound value. The setter calls ValueChanged before it stores the value, and only
        /// when the new value differs, so assigning the same string again, as on a re-render, does
        /// not notify the parent a second time.
        /// </summary>
        [Parameter]
        public string Value
        {
            get => value;
            set
            {
                if (this.value != value) {
                    ValueChanged?.Invoke(value);
                }
                this.value = value;
            }
        }

        [Parameter]
        public Action<string> ValueChanged { get; set; }


        /// <summary>
        /// Entries whose Text equals any of these strings are left out of the list. The filter is
        /// applied only when the list is rebuilt, which happens at initialization and after a save.
        /// </summary>
        [Parameter]
        public string[]? ExcludedBCall { get; set; }

        [Inject]
        private IEditorAppState? appState { get; set; }

        [Inject]
        private IBasementCallEditService? basementCallEditService { get; set; }

        private string? value;

        /// <summary>
        /// Null until GetList runs, and while it is null the render output is just the empty outer
        /// div.
        /// </summary>
        private List<SilverComboBoxModel> basementCalls;

        /// <summary>
        /// Replaced by the instance captured from the render tree once the save panel has rendered.
        /// </summary>
        private SaveBasementCallComponent savebCallComponent = new SaveBasementCallComponent();

        /// <summary>
        /// True while the typed text looks like a new basement call, and it switches the save panel
        /// between shown and hidden.
        /// </summary>
        private bool newBasementValue = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex");
            builder.AddAttribute(2, "style", "max-width:300px;");
            if (basementCalls != null)
            {
                builder.OpenComponent<SfComboBox<string, SilverComboBoxModel>>(3);
                builder.AddComponentParameter(4, "AllowFiltering", true);
                // Raw input events feed the new-value check on every keystroke, before any item is
                // selected.
                builder.AddComponentParameter(5, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => CheckNewBasementValue(e.Value.ToString())));
                builder.AddComponentParameter(6, "ShowClearButton", false);
                builder.AddComponentParameter(7, "DataSource", basementCalls);
                // Custom values let the user type a basement call that is not in the list, which
                // the save panel can then store.
                builder.AddComponentParameter(8, "AllowCustom", true);
                builder.AddComponentParameter(9, "CssClass", Invalid ? "e-error" : "");
                builder.AddComponentParameter(10, "Value", Value);
                builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => Value = newValue));
                builder.AddComponentParameter(12, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value));
                builder.AddAttribute(13, "ChildContent", (RenderFragment)(comboBuilder =>
                {
                    comboBuilder.OpenComponent<ComboBoxFieldSettings>(14);
                    comboBuilder.AddComponentParameter(15, "Text", "Text");
                    // The combo box's value field is GroupBy, so Value holds an item's GroupBy
                    // rather than its Text.
                    comboBuilder.AddComponentParameter(16, "Value", "GroupBy");
                    comboBuilder.CloseComponent();

                    comboBuilder.OpenComponent<ComboBoxEvents<string, SilverComboBoxModel>>(18);
                    comboBuilder.AddComponentParameter(19, "Filtering", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.FilteringEventArgs>(this, FilterBasementCalls));
                    comboBuilder.AddComponentParameter(20, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<SilverComboBoxModel>>(this, BCallSelected));
                    comboBuilder.CloseComponent();

                    comboBuilder.OpenComponent<ComboBoxTemplates<SilverComboBoxModel>>(22);
                    comboBuilder.AddAttribute(23, "ItemTemplate", (RenderFragment<SilverComboBoxModel>)(item => itemBuilder =>
                    {
                        if (item != null)
                        {
                            itemBuilder.OpenElement(24, "div");
                            itemBuilder.AddAttribute(25, "class", "d-flex flex-column border-gray border-bottom m-0 pb-1");
                            itemBuilder.OpenElement(26, "span");
                            itemBuilder.AddAttribute(27, "class");
                            itemBuilder.AddContent(28, item.Text);
                            itemBuilder.CloseElement();
                            itemBuilder.OpenElement(30, "span");
                            itemBuilder.AddAttribute(31, "class");
                            itemBuilder.AddAttribute(32, "style", "font-size: 12px;");
                            itemBuilder.AddContent(33, item.Value);
                            itemBuilder.CloseElement();
                            itemBuilder.CloseElement();
                        }
                    }));
                    comboBuilder.CloseComponent();
                }));
                // FilterBasementCalls needs this captured reference to push filtered results back
                // into the combo box.
                builder.AddComponentReferenceCapture(34, reference => bCallComboBox = (SfComboBox<string, SilverComboBoxModel>)reference);
                builder.CloseComponent();

                builder.OpenElement(36, "div");
                // The panel is hidden with CSS rather than left out of the tree, so the save
                // component stays mounted and keeps its state between keystrokes.
                builder.AddAttribute(37, "class", newBasementValue ? "" : "d-none");
                builder.OpenComponent<SaveBasementCallComponent>(38);
                // A new model is built on each render and seeded with the current Value as its
                // Function.
                builder.AddComponentParameter(39, "BasementCallEditModal", new BasementCallEditModel() { Function = Value });
                builder.AddComponentParameter(40, "OnSave", EventCallback.Factory.Create<BasementCallEditModel>(this, UpdateList));
                builder.AddComponentParameter(41, "ShowCopyClipBoard", false);
                builder.AddComponentReferenceCapture(42, reference => savebCallComponent = (SaveBasementCallComponent)reference);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            if (basementCalls == null)
            {
                // Loads synchronously, so the first render already has the list.
                GetList();
            }
            StateHasChanged();
        }

        private void GetList()
        {
           
            basementCalls = new List<SilverComboBoxModel>();

                var basementCallList =  basementCallEditService.GetList(Solution, true);
                basementCalls = basementCallList.Select(x => new SilverComboBoxModel(x.Name, x.Function, x.BasementCallValue))
                    .ToList();

                if (ExcludedBCall != null)
                {
                    // remove existing if chosen already
                    basementCalls = basementCalls.Where(x => !ExcludedBCall.Any(ex => ex == x.Text)).ToList();
                }
            

        }

        /// <summary>
        /// Replaces the combo box's built-in filtering with a case-insensitive contains search over
        /// both the Value and Text fields of the full list. For example, typing "pump" keeps any
        /// entry whose Text or Value contains "Pump" or "PUMP". Empty text falls back to an empty
        /// query, which shows every entry again.
        /// </summary>
        private async Task FilterBasementCalls(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
        {
            args.PreventDefaultAction = true;

            Query query = new Query().Search(args.Text, new List<string>() { "Value", "Text" }, "contains", true, false);
            query = !string.IsNullOrEmpty(args.Text) ? query : new Query();
            await bCallComboBox.FilterAsync(basementCalls, query);
        }

        private SfComboBox<string, SilverComboBoxModel> bCallComboBox;

        /// <summary>
        /// Decides whether the save panel should show. Empty text hides it. Text equal to an
        /// entry's Text, or to its Value as a string, also hides it because that call already
        /// exists. Any other text shows the panel only when BasementValidator.IsBasement accepts
        /// it. Each branch re-renders so the panel's class updates at once.
        /// </summary>
        private void IsNewBasementValue(string? val)
        {
            // So no basements then reset
            if (string.IsNullOrEmpty(val))
            {
                newBasementValue = false;
                StateHasChanged();
                return;
            }

            // So if the entered value matches an existing basement then it's not a new one
            if (!string.IsNullOrEmpty(val))
            {
                if (basementCalls.Any(x => x.Text == val || (x.Value).ToString() == val))
                {
                    newBasementValue = false;
                    StateHasChanged();
                    return;
                }

                // So if the entered value is a valid basement then it's a new one
                if (BasementValidator.IsBasement(val))
                {
                    newBasementValue = true;
                    StateHasChanged();
                    return;
                }
            }

            newBasementValue = false;
            StateHasChanged();
        }
     
        /// <summary>
        /// Runs when the save panel reports a save. It rebuilds the list so the new call appears,
        /// hides the panel, and re-renders through InvokeAsync so the render runs on the
        /// component's dispatcher.
        /// </summary>
        private async Task UpdateList(BasementCallEditModel bCall)
        {
            GetList();
            newBasementValue = false;
          
            await InvokeAsync(StateHasChanged);
        }

        private void CheckNewBasementValue(string value)
        {
            IsNewBasementValue(value);
        }

        private void BCallSelected(Syncfusion.Blazor.DropDowns.SelectEventArgs<SilverComboBoxModel> args)
        {
            // The assignment goes through the Value setter, so the parent's ValueChanged fires
            // before the app state is signalled.
            Value = args.ItemData.GroupBy;
            appState.InvokeBasementCallChanged();
            StateHasChanged();
        }

        private void CloseHandler(PopupEventArgs args)
        {

        }
    }
}
