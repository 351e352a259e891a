/*
 * Renders a button that opens a modal dialog where the user picks where a parameter's value should
 * come from, then sends back a text expression for it. The user chooses one of three types. With
 * BusinessEntity, both the entity and one of its properties are picked from drop-downs. With
 * Internal User or External User, the entity is fixed to the solution's matching access controller
 * and only the property is picked. The entity model, its name, the property and the type live in
 * private fields shared by the render method and the click handlers. Pressing Generate builds the
 * expression from those fields, hides the dialog and passes the text to the GeneratedParameter
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Silver.Services.EditorServices;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;

namespace Silver.Blazor.Editor.Components.Solution.BasementCalls
{
    public class GenerateParameterComponent : SilverSolutionComponentBase
    {
        /// <summary>
        /// Receives the finished expression, for example BusinessEntityProperty:Customer.Email or
        /// SilverSession.Email, once Generate is pressed.
        /// </summary>
        [Parameter]
        public EventCallback<string> GeneratedParameter { get; set; }

        /// <summary>
        /// Shown as the last, active crumb in the dialog header; it is only displayed and takes no
        /// part in the expression.
        /// </summary>
        [Parameter]
        public string ParameterName { get; set; }
        [Inject]
        private IBusinessEntityEditService beService { get; set; }

        /// <summary>
        /// Bound two-way to the dialog's Visible, so closing through the dialog itself also writes
        /// false back here.
        /// </summary>
        public bool IsVisible { get; set; } = false;
        /// <summary>
        /// selectedType starts at BusinessEntity, so the dialog first opens in entity mode; its
        /// three string values must match exactly the literals tested in the render method and in
        /// SendAutoGenParam. beName and property start null.
        /// </summary>
        private string autoGenerate, beName, selectedType = "BusinessEntity", property;
        /// <summary>
        /// The entity whose properties the property drop-down lists; set by BeSelected or by the
        /// user-type handlers, and null until one of them runs.
        /// </summary>
        private BusinessEntityEditModel be;
        /// <summary>
        /// Loaded once and used only to look up an access controller's entity model by its name.
        /// </summary>
        private List<BusinessEntityEditModel> beList;

        /// <summary>
        /// Each call reads the current field values, so changing selectedType, be or property and
        /// rerendering switches which inputs appear and what they show.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
__builder.OpenElement(0, "div");
__builder.AddAttribute(1, "class");
__builder.OpenElement(2, "div");
__builder.AddAttribute(3, "title", "Generate parameter");
__builder.OpenElement(4, "button");
__builder.AddAttribute(5, "class", "btn");
__builder.AddAttribute(6, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OpenModal));
__builder.AddMarkupContent(7, "<i class=\"fa fa-search\"></i>");
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(8, "\n\n");
__builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(9);
__builder.AddAttribute(10, "AllowDragging", true);
__builder.AddAttribute(11, "IsModal", true);
__builder.AddAttribute(12, "ShowCloseIcon", true);
__builder.AddAttribute(13, "Width", "auto");
__builder.AddAttribute(14, "Visible", IsVisible);
// When the dialog reports a new visibility, IsVisible is updated, so the next render does not
// reopen a dialog the user closed.
__builder.AddAttribute(15, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => IsVisible = __value, IsVisible)));
__builder.AddAttribute(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
__builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(17);
__builder2.AddAttribute(18, "OnClose", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, OnModalClose));
// Clicking the overlay outside the modal hides the dialog by clearing IsVisible.
__builder2.AddAttribute(19, "OnOverlayModalClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Popups.OverlayModalClickEventArgs>(this, () => IsVisible = false));
__builder2.CloseComponent();
__builder2.AddMarkupContent(20, "\n    ");
__builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(21);
__builder2.AddAttribute(22, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
__builder3.OpenElement(23, "div");
__builder3.OpenElement(24, "nav");
__builder3.AddAttribute(25, "aria-label", "breadcrumb");
__builder3.OpenElement(26, "ol");
__builder3.AddAttribute(27, "class", "breadcrumb bg-white");
__builder3.AddMarkupContent(28, "<li class=\"breadcrumb-item\">Save Basement Call</li>\n                        ");
__builder3.AddMarkupContent(29, "<li class=\"breadcrumb-item\">Generate Parameter</li>\n                        ");
__builder3.OpenElement(30, "li");
__builder3.AddAttribute(31, "class", "breadcrumb-item active");
__builder3.AddAttribute(32, "aria-current", "page");
__builder3.AddContent(33, ParameterName);
__builder3.CloseElement();
__builder3.CloseElement();
__builder3.CloseElement();
__builder3.CloseElement();
}
));
__builder2.AddAttribute(34, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
__builder3.OpenElement(35, "div");
__builder3.AddAttribute(36, "class", "d-flex flex-column");
__builder3.OpenElement(37, "div");
__builder3.AddAttribute(38, "class", "btn-group p-0 m-0 mb-1");
__builder3.AddAttribute(39, "role", "group");
__builder3.OpenElement(40, "button");
__builder3.AddAttribute(41, "class", "btn btn-outline-secondary px-1 py-0 " + (selectedType == "BusinessEntity" ? "active" : ""));
// Switching back to BusinessEntity only changes the type; beName, be and property keep whatever
// the user-type handlers set, so the drop-downs start from those values.
__builder3.AddAttribute(42, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => selectedType = "BusinessEntity"));
__builder3.AddContent(43, "BusinessEntity");
__builder3.CloseElement();
__builder3.AddMarkupContent(44, "\n                    ");
__builder3.OpenElement(45, "button");
__builder3.AddAttribute(46, "class", "btn btn-outline-secondary px-1 py-0 " + (selectedType == "Internal User" ? "active" : ""));
__builder3.AddAttribute(47, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SetUiForInternalUser));
__builder3.AddContent(48, "Internal User");
__builder3.CloseElement();
__builder3.AddMarkupContent(49, "\n                    ");
__builder3.OpenElement(50, "button");
__builder3.AddAttribute(51, "class", "btn btn-outline-secondary px-1 py-0 " + (selectedType == "External User" ? "active" : ""));
__builder3.AddAttribute(52, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SetUiForExternalUser));
__builder3.AddContent(53, "External User");
__builder3.CloseElement();
__builder3.CloseElement();
                // Exactly one of the three blocks below renders, chosen by selectedType; each
                // shows an entity field and a property drop-down fed by be.
                if (selectedType == "BusinessEntity")
                {
__builder3.OpenElement(54, "div");
__builder3.AddMarkupContent(55, "<div>Business Entity</div>\n                        ");
__builder3.OpenElement(56, "div");
__builder3.OpenComponent<Silver.Blazor.Editor.Components.Solution.BusinessEntityComp.BusinessEntityDropDownComponent>(57);
// Picking an entity hands its model to BeSelected, which sets be, while ValueChanged separately
// stores its name in beName; the expression needs the name and the property list needs the model.
__builder3.AddAttribute(58, "OnEditModelSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Silver.Models.EditModel.BusinessEntity.BusinessEntityEditModel>(this, BeSelected));
__builder3.AddAttribute(59, "Value", beName);
__builder3.AddAttribute(60, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => beName = __value, beName)));
__builder3.CloseComponent();
__builder3.CloseElement();
__builder3.CloseElement();
__builder3.AddMarkupContent(61, "\n                    ");
__builder3.OpenElement(62, "div");
__builder3.AddMarkupContent(63, "<div>Property</div>\n                        ");
__builder3.OpenElement(64, "div");
__builder3.OpenComponent<Silver.Blazor.Editor.Components.Solution.BusinessEntityComp.BusinessEntityPropertyDropDown>(65);
__builder3.AddAttribute(66, "BusinessEntity", be);
__builder3.AddAttribute(67, "Value", property);
// The chosen property is written straight into the field, so it survives a change of type.
__builder3.AddAttribute(68, "ValueChanged", (Action<string>)(__value => property = __value));
__builder3.CloseComponent();
__builder3.CloseElement();
__builder3.CloseElement();
}
                if (selectedType == "Internal User")
                {
__builder3.OpenElement(69, "div");
__builder3.AddMarkupContent(70, "<div>Business Entity</div>\n                        ");
__builder3.OpenElement(71, "div");
// Disabled box showing the access controller name set by SetUiForInternalUser; the user cannot
// change the entity in this mode.
__builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(72);
__builder3.AddAttribute(73, "Enabled", false);
__builder3.AddAttribute(74, "Value", beName);
__builder3.AddAttribute(75, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => beName = __value, beName)));
__builder3.AddAttribute(76, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => beName));
__builder3.CloseComponent();
__builder3.CloseElement();
__builder3.CloseElement();
__builder3.AddMarkupContent(77, "\n                    ");
__builder3.OpenElement(78, "div");
__builder3.AddMarkupContent(79, "<div>Property</div>\n                        ");
__builder3.OpenElement(80, "div");
__builder3.OpenComponent<Silver.Blazor.Editor.Components.Solution.BusinessEntityComp.BusinessEntityPropertyDropDown>(81);
__builder3.AddAttribute(82, "BusinessEntity", be);
__builder3.AddAttribute(83, "Value", property);
__builder3.AddAttribute(84, "ValueChanged", (Action<string>)(__value => property = __value));
__builder3.CloseComponent();
__builder3.CloseElement();
__builder3.CloseElement();
}
                if (selectedType == "External User")
                {
__builder3.OpenElement(85, "div");
__builder3.AddMarkupContent(86, "<div>Business Entity</div>\n                        ");
__builder3.OpenElement(87, "div");
__builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(88);
__builder3.AddAttribute(89, "Enabled", false);
__builder3.AddAttribute(90, "Value", beName);
__builder3.AddAttribute(91, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => beName = __value, beName)));
__builder3.AddAttribute(92, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => beName));
__builder3.CloseComponent();
__builder3.CloseElement();
__builder3.CloseElement();
__builder3.AddMarkupContent(93, "\n                    ");
__builder3.OpenElement(94, "div");
__builder3.AddMarkupContent(95, "<div>Property</div>\n                        ");
__builder3.OpenElement(96, "div");
__builder3.OpenComponent<Silver.Blazor.Editor.Components.Solution.BusinessEntityComp.BusinessEntityPropertyDropDown>(97);
__builder3.AddAttribute(98, "BusinessEntity", be);
__builder3.AddAttribute(99, "Value", property);
__builder3.AddAttribute(100, "ValueChanged", (Action<string>)(__value => property = __value));
__builder3.CloseComponent();
__builder3.CloseElement();
__builder3.CloseElement();
}
__builder3.OpenElement(101, "div");
__builder3.AddAttribute(102, "class", "mt-2 d-flex justify-content-end");
__builder3.OpenElement(103, "button");
__builder3.AddAttribute(104, "type", "button");
__builder3.AddAttribute(105, "class", "btn btn-primary");
// Generate builds the expression from the fields as they stand at the moment of the click.
__builder3.AddAttribute(106, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SendAutoGenParam));
__builder3.AddMarkupContent(107, "Generate <i class=\"fa fa-save\"></i>");
__builder3.CloseElement();
__builder3.CloseElement();
__builder3.CloseElement();
}
));
__builder2.CloseComponent();
}
));
__builder.CloseComponent();
        }

        /// <summary>
        /// Fills beList only on the first parameter set; later parameter updates keep the same
        /// list. Entities with null or empty names are dropped, so the name lookups in the
        /// user-type handlers never match them.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (beList == null)
                beList = beService.GetList(Solution).Where(x => !string.IsNullOrEmpty(x.Name)).ToList();
            StateHasChanged();
        }

        /// <summary>
        /// Hides the dialog when it raises its close event and requests a rerender.
        /// </summary>
        public void OnModalClose()
        {
            IsVisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// For BusinessEntity with beName Customer and property Email this gives
        /// BusinessEntityProperty:Customer.Email; for either user type the entity name is left out
        /// and the result is SilverSession.Email. IsVisible is cleared before the callback is
        /// awaited, so the rerender after the event shows the dialog closed.
        /// </summary>
        private async Task SendAutoGenParam()
        {
            if (selectedType == "BusinessEntity")
            {
                autoGenerate = "BusinessEntityProperty:" + beName + "." + property;
            }
            // Together with the check above this covers every value of selectedType, so
            // autoGenerate is reassigned on each call.
            if (selectedType != "BusinessEntity")
            {
                autoGenerate = "SilverSession." + property;
            }
            IsVisible = false;
            await GeneratedParameter.InvokeAsync(autoGenerate);
        }

        /// <summary>
        /// Only shows the dialog; fields from the previous use are kept, so it reopens with the
        /// last type and choices.
        /// </summary>
        private void OpenModal()
        {
            IsVisible = true;
            StateHasChanged();
        }

        /// <summary>
        /// Stores the selected model inside a thread-pool task and requests a rerender through
        /// InvokeAsync, which runs StateHasChanged on the component's dispatcher rather than on the
        /// pool thread.
        /// </summary>
        private async Task BeSelected(BusinessEntityEditModel beModel)
        {
            await Task.Run(() =>
            {
                be = beModel;
                InvokeAsync(StateHasChanged);
            });
        }

        /// <summary>
        /// Fixes the entity to the solution's internal access controller and finds its model in
        /// beList by exact name. If no loaded entity has that name, be becomes null and the
        /// property drop-down receives no entity.
        /// </summary>
        private void SetUiForInternalUser()
        {
            beName = Solution.AccessControllers.InternalAccessController;
            be = beList.FirstOrDefault(x => x.Name == beName);
            selectedType = "Internal User";
            StateHasChanged();
        }

        /// <summary>
        /// Works like SetUiForInternalUser, but with the external access controller and the
        /// External User type.
        /// </summary>
        private void SetUiForExternalUser()
        {
            beName = Solution.AccessControllers.ExternalAccessController;
            be = beList.FirstOrDefault(x => x.Name == beName);
            selectedType = "External User";
            StateHasChanged();
        }
    }
}
