/*
 * Renders an icon button that opens a modal dialog for choosing rich text toolbar tools, and
 * decides on each render whether that button is shown. Opening the dialog copies the SelectedTools
 * parameter into the private selectedTools list, and the checkboxes toggle entries in that copy
 * only. Apply writes the copy back into the same SelectedTools list instance and raises
 * OnSelectedToolsApply, while Cancel, the close icon and an overlay click only hide the dialog.
 * Deciding visibility is not read-only: CheckForRichTextEditor fills
 * Property.Input.RichTextEditorTools with the default toolbar, or empties it, as a side effect of
 * rendering.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;

namespace Silver.Blazor.Editor.Components.General
{
    public class RichTextEditorToolbarPopupComponent : SilverSolutionComponentBase
    {

        /// <summary>
        /// Gets or sets the EditModel Property.
        /// </summary>
        [Parameter]
        public Property? Property { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsBaseRichText.
        /// </summary>
        [Parameter]
        public bool IsBaseRichText { get; set; } = false;

        /// <summary>
        /// Gets or sets the OnSelectedToolsApply callback.
        /// </summary>
        [Parameter]
        public EventCallback<List<string>?> OnSelectedToolsApply { get; set; }

        /// <summary>
        /// Gets or sets the SelectedTools.
        /// </summary>
        [Parameter]
        public List<string>? SelectedTools { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the CssClass.
        /// </summary>
        [Parameter]
        public string CssClass { get; set; } = "icon-container";

        [Inject]
        private IDataTypeService dataTypeService { get; set; }

        /// <summary>
        /// Bound to the dialog's Visible parameter; set true by the icon button and false by Apply,
        /// Cancel, an overlay click or the dialog's own VisibleChanged event.
        /// </summary>
        private bool showDialog = false;
        /// <summary>
        /// Working copy edited by the checkboxes; it only reaches SelectedTools through Apply, and
        /// is replaced by a fresh copy each time the dialog opens.
        /// </summary>
        private List<string> selectedTools = new List<string>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Evaluated on every render, and can change Property.Input.RichTextEditorTools before
            // the class string is returned.
            builder.AddAttribute(1, "class", CheckForRichTextEditor());
            builder.AddAttribute(2, "title", "Rich text tools");
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "class", "icon-button");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // The dialog works on a copy, so that only Apply changes the selected tools.
                selectedTools = SelectedTools!.ToList();
                showDialog = true;
            }));
            builder.AddMarkupContent(7, "<i class=\"fas fa-align-justify\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            // Cancel only hides the dialog; unapplied checkbox changes stay in selectedTools but
            // are dropped because the next open copies SelectedTools again.
            RenderFragment dialogButtons = buttonsBuilder =>
            {
                buttonsBuilder.OpenComponent<DialogButton>(0);
                buttonsBuilder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Apply));
                buttonsBuilder.AddComponentParameter(2, "IsPrimary", true);
                buttonsBuilder.AddComponentParameter(3, "Content", "Apply");
                buttonsBuilder.CloseComponent();
                buttonsBuilder.OpenComponent<DialogButton>(4);
                buttonsBuilder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => showDialog = false));
                buttonsBuilder.AddComponentParameter(6, "Content", "Cancel");
                buttonsBuilder.CloseComponent();
            };

            RenderFragment dialogTemplate = templateBuilder =>
            {
                templateBuilder.OpenElement(0, "div");
                templateBuilder.OpenElement(1, "table");
                templateBuilder.AddAttribute(2, "class", "table table-bordered");
                templateBuilder.AddMarkupContent(3, "<thead><tr><th>Name</th><th>Icons</th><th>Summary</th></tr></thead>");
                templateBuilder.OpenElement(4, "tbody");
                // Each toolbar entry gives one row: Key is the tool name stored in the selection,
                // and Value must hold at least three items, used as the checkbox label, the image
                // source and the summary text.
                foreach (var item in RichTextEditorViewModel.GetToolbarList())
                {
                    templateBuilder.OpenElement(5, "tr");
                    templateBuilder.OpenElement(6, "td");
                    templateBuilder.OpenComponent<SfCheckBox<bool>>(7);
                    templateBuilder.AddComponentParameter(8, "Label", item.Value[0]);
                    // Checked is recomputed from the working copy on each render, so a toggled
                    // tool shows as checked after the next render.
                    templateBuilder.AddComponentParameter(9, "Checked", selectedTools.Any(x => x == item.Key));
                    // The handler ignores the new checked value and toggles by membership; the
                    // foreach variable is fresh per iteration, so each row's lambda keeps its own
                    // item.Key.
                    templateBuilder.AddComponentParameter(10, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool>>(this, x => ToggleValue(item.Key, x)));
                    templateBuilder.CloseComponent();
                    templateBuilder.CloseElement();
                    templateBuilder.OpenElement(11, "td");
                    templateBuilder.AddAttribute(12, "class", "text-align-center");
                    templateBuilder.OpenElement(13, "img");
                    templateBuilder.AddAttribute(14, "src", item.Value[1]);
                    templateBuilder.CloseElement();
                    templateBuilder.CloseElement();
                    templateBuilder.OpenElement(15, "td");
                    templateBuilder.AddContent(16, item.Value[2]);
                    templateBuilder.CloseElement();
                    templateBuilder.CloseElement();
                }

                templateBuilder.CloseElement();
                templateBuilder.CloseElement();
                templateBuilder.CloseElement();
            };

            RenderFragment dialogContent = dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(0);
                // Clicking the modal overlay closes the dialog like Cancel, without applying.
                dialogBuilder.AddComponentParameter(1, "OnOverlayModalClick", EventCallback.Factory.Create<OverlayModalClickEventArgs>(this, () => showDialog = false));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogButtons>(2);
                dialogBuilder.AddAttribute(3, "ChildContent", dialogButtons);
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogTemplates>(4);
                dialogBuilder.AddAttribute(5, "Content", dialogTemplate);
                dialogBuilder.CloseComponent();
            };

            builder.OpenComponent<SfDialog>(8);
            builder.AddComponentParameter(9, "Width", "85%");
            builder.AddComponentParameter(10, "Header", "Toolbar selection");
            builder.AddComponentParameter(11, "IsModal", true);
            builder.AddComponentParameter(12, "ShowCloseIcon", true);
            builder.AddComponentParameter(13, "Visible", showDialog);
            // Keeps showDialog in step when the dialog closes itself, such as through the close
            // icon, so the next render does not pass a stale true for Visible.
            builder.AddComponentParameter(14, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => showDialog = value));
            builder.AddAttribute(15, "ChildContent", dialogContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// SelectedTools is cleared and refilled in place rather than reassigned, so a parent
        /// holding the same list instance sees the applied selection; the callback then receives
        /// that same list. SelectedTools must be non-null here and when the dialog opens.
        /// </summary>
        private async Task Apply()
        {
            showDialog = false;
            SelectedTools!.Clear();
            SelectedTools.AddRange(selectedTools);
            await OnSelectedToolsApply.InvokeAsync(SelectedTools);
        }

        /// <summary>
        /// Private function to toggle the selected value on checkbox select and unselect.
        /// </summary>
        /// <param name="toolName">Value for toolName.</param>
        /// <param name="x">Value for x.</param>
        private void ToggleValue(string toolName, object x)
        {
            // The second parameter is not read; membership alone decides. With selectedTools
            // ["A"], toggling "A" gives [] and toggling "B" gives ["A", "B"]. Remove drops only
            // the first match if a name appears twice.
            if (selectedTools.Any(b => b == toolName))
            {
                selectedTools.Remove(toolName);
            }
            else
            {
                selectedTools.Add(toolName);
            }
        }

        /// <summary>
        /// Private function to flag if RichTextEditor icon should be visible or not.
        /// </summary>
        /// <returns>css class string.</returns>
        private string CheckForRichTextEditor()
        {
            // A base rich text editor always shows the icon and skips all checks and changes to
            // Property.
            if (IsBaseRichText) { return CssClass! ; }
            if (Property! != null)
            {
                // The icon is shown only for a SilverHtmlBox bound to an nvarchar or ntext column;
                // a null or empty tool list is first seeded with the default toolbar, so an
                // enabled editor never has zero tools.
                if (Property.Input.ControlType == "SilverHtmlBox")
                {
                    if (Property.DbColumnInfo.DATA_TYPE == "nvarchar" || Property.DbColumnInfo.DATA_TYPE == "ntext") 
                    {
                        if (Property.Input.RichTextEditorTools! == null || Property.Input.RichTextEditorTools!.Count == 0)
                        {
                            Property.Input.RichTextEditorTools = new ObservableCollection<string>();

                            foreach (string item in RichTextEditorViewModel.GetDefaultToolbar())
                            {
                                Property.Input.RichTextEditorTools.Add(item);
                            }
                        }

                        return this.CssClass;
                    }
                }

                // Any other control or data type falls through to hide the icon, after dropping a
                // tool list that is exactly the default, so defaults are not left on properties
                // that cannot use them. A null Property hides the icon without any change.
                CheckForDefaultTools();
            }
            

            return "d-none";
        }

        /// <summary>
        /// Private function to check for default tools and remove.
        /// </summary>
        private void CheckForDefaultTools()
        {
            // SequenceEqual is order-sensitive, so a list holding the default tools in a different
            // order, or with any tool added or missing, is kept unchanged.
            if (Property!.Input.RichTextEditorTools! != null && Property!.Input.RichTextEditorTools!.ToList().SequenceEqual(RichTextEditorViewModel.GetDefaultToolbar()))
            {
                Property.Input.RichTextEditorTools = new ObservableCollection<string>();
            }
        }
    }
}
