using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.ViewModels;
using Syncfusion.Blazor.DropDowns;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Silver.Blazor.Editor.Components.General.Dropdowns
{
    /// <summary>
    /// Module Name:   DataTypeDropDownlist
    /// Module Path:   General/Blazor.Shared/General/Dropdowns/DatatypeDropDownlist.razor.cs
    /// Date Created:  2025-01-31
    /// Description:   Displays a data type dropdown with appropriate options for the supplied property.
    /// Dependencies:  SfDropDownList, DropDownListFieldSettings, DropDownListEvents, ChangeEventArgs,
    ///               IDataTypeService, IEditorAppState, class Property,
    ///               SilverComboBoxModel
    /// Use:           Call this razor component from BaseAttribute.razor using:
    /// <DataTypeDropDownlist Property="@_property" @bind-Value="_property.DbColumnInfo.DATA_TYPE"
    ///                         OnDataTypeChange="HandleDataTypeChanged"></DataTypeDropDownlist>
    /// History:       V4.0.8.0 Initial creation
    /// </summary>
    public class DatatypeDropDownlist : SilverSolutionComponentBase, IDisposable
    {
        ///////////////////////////////////////////////////////////
        //// Property(ies)
        //// (member property) {name}

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [Parameter] public string Title { get; set; }

        private bool enabled = true;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DatatypeDropDownlist"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        [Parameter] public bool Enabled
        {
            get
            {
                // Reading the property clears the rerender flag, so a render that reads it
                // consumes any pending request. BuildRenderTree reads the field instead to avoid
                // this.
                shouldRerender = false;
                return enabled;
            }
            set
            {
                // The flag is raised only on a real change, so repeated parent renders passing the
                // same value do not force a render.
                if(enabled != value)
                    shouldRerender = true;
                enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        /// <value>The property.</value>
        [Parameter] public Property Property { get; set; }

        private string value;
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [Parameter] public string Value
        {
            get
            {
                // Reading Value clears the rerender flag. BuildRenderTree reads Value, so the flag
                // is cleared by every render.
                shouldRerender = false;
                return value;
            }
            set
            {
                // Null is stored below but never reported to the parent and never marks the
                // component for rerender.
                if (value != null && this.value != value)
                {
                    // The parent is told before the field is updated, so the callback receives the
                    // new value as its argument.
                    ValueChanged?.Invoke(value);
                    shouldRerender = true;
                }
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value changed.
        /// </summary>
        /// <value>The value changed.</value>
        [Parameter] public Action<string> ValueChanged { get; set; }

        /// <summary>
        /// Gets or sets the on data type change.
        /// </summary>
        /// <value>The on data type change.</value>
        [Parameter] public EventCallback<string> OnDataTypeChange { get; set; }
        /// <summary>
        /// Gets or sets the data type list.
        /// </summary>
        /// <value>The data type list.</value>
        [Parameter] public List<SilverComboBoxModel> DataTypeList { get; set; }

        [Inject] private IDataTypeService dataTypeService { get; set; }
        [Inject] private IEditorAppState appState { get; set; }

        /// <summary>
        /// DATA_TYPE seen on the last parameter pass. A difference means the option list must be
        /// rebuilt.
        /// </summary>
        private string sourceType;
        private bool shouldRerender = false;
        /// <summary>
        /// Property whose revalidation events are currently hooked, kept so they can be unhooked
        /// when the parameter changes.
        /// </summary>
        private Property subscribedProperty;

        ///////////////////////////////////////////////////////////
        //// Rendering
        /// <summary>
        /// Renders the data type dropdown with its field settings and change event.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDropDownList<string, SilverComboBoxModel>>(0);
            builder.AddComponentParameter(1, "HtmlAttributes", new Dictionary<string, object> { { "title", Title } });
            // The field is used so that reading Enabled does not clear the rerender flag.
            builder.AddComponentParameter(2, "Enabled", enabled);
            builder.AddComponentParameter(3, "DataSource", GetDropdownSource());
            builder.AddComponentParameter(4, "CssClass", GetDataTypeDropDownCssClass());
            builder.AddComponentParameter(5, "Value", Value);
            // Selections go back through the Value setter, which notifies ValueChanged and marks
            // the component for rerender.
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => Value = newValue));
            builder.AddComponentParameter(7, "ValueExpression", (Expression<Func<string>>)(() => Value));
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<DropDownListFieldSettings>(9);
                // Maps the list item's Text and StringValue members to the dropdown's display text
                // and value.
                childBuilder.AddComponentParameter(10, "Text", "Text");
                childBuilder.AddComponentParameter(11, "Value", "StringValue");
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<DropDownListEvents<string, SilverComboBoxModel>>(12);
                childBuilder.AddComponentParameter(13, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, SilverComboBoxModel>>(this, HandleChange));
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        ///////////////////////////////////////////////////////////
        //// OnParametersSet override
        /// <summary>
        /// Handles logic after parameters are set, including null checks.
        /// </summary>
        protected override void OnParametersSet()
        {
            // Unhook the previous Property so its events stop refreshing this component after it
            // is replaced.
            if (subscribedProperty != null && subscribedProperty != Property)
            {
                subscribedProperty.RevalidateRequested -= RefreshRequest;
                subscribedProperty.Input.RevalidateRequested -= RefreshRequest;
            }
            subscribedProperty = Property;

            if (Property != null)
            {
                // OnParametersSet runs on every parent render. Removing before adding keeps
                // exactly one subscription per event.
                Property.RevalidateRequested -= RefreshRequest;
                Property.RevalidateRequested += RefreshRequest;
                Property.Input.RevalidateRequested -= RefreshRequest;
                Property.Input.RevalidateRequested += RefreshRequest;
            }

            // A null Property always forces a render. Otherwise a render is forced only when the
            // column type differs from the last one seen.
            if (Property == null || sourceType != Property?.DbColumnInfo.DATA_TYPE)
            {
                sourceType = Property?.DbColumnInfo.DATA_TYPE;
                if (Property?.DbColumnInfo?.DATA_TYPE == "tinyint")
                {
                    sourceType = Property.DbColumnInfo.DATA_TYPE;
                }
                shouldRerender = true;
            }
        }

        protected override bool ShouldRender()
        {
            // Renders happen only while the flag is set by a changed parameter, a changed value or
            // a revalidation request.
            return shouldRerender;
        }

        /// <summary>
        /// Gets the drop down source.
        /// </summary>
        /// <returns>List&lt;SilverComboBoxModel&gt;.</returns>
        private List<SilverComboBoxModel> GetDropdownSource()
        {
            List<SilverComboBoxModel> dropDownList = new();
            // A caller-supplied list is used as is. Otherwise the options are narrowed by the
            // column's SQL type.
            if (DataTypeList == null)
            {
                List<SilverComboBoxModel> allTypes = SilverComboBoxModel.GetListOfTypes().ToList();
                // Lowercased so that, for example, "NVarChar" matches "nvarchar" and leaves only
                // "String".
                string currentType = Property?.DbColumnInfo?.DATA_TYPE?.ToLowerInvariant();
                if (string.IsNullOrEmpty(currentType))
                {
                    dropDownList = allTypes;
                }
                else
                {
                    // Each SQL type maps to the option texts it may use. An unrecognized type
                    // gives null, and then every type is offered.
                    string[] allowed = currentType switch
                    {
                        "tinyint" => new[] { "Boolean", "String", "Integer" }
                        ,"uniqueidentifier" => new[] { "uniqueidentifier", "String" }
                        ,"bit" => new[] { "Boolean", "String" }
                        ,"smallint" or "int" or "bigint" => new[] { "Integer", "String" }
                        ,"decimal" or "numeric" or "smallmoney" or "float" or "real" or "money" => new[] { "Float", "String" }
                        ,"smalldatetime" or "datetime" or "datetime2" or "timestamp" => new[] { "Datetime", "String" }
                        ,"date" => new[] { "Date", "String" }
                        ,"time" => new[] { "Time", "String" }
                        ,"char" or "nchar" or "varchar" or "nvarchar" or "text" or "ntext" => new[] { "String" }
                        ,"binary" or "varbinary" or "blob" or "image" or "oledbimage" => new[] { "BLOB" }
                        ,_ => null
                    };

                    if (allowed == null)
                    {
                        dropDownList = allTypes;
                    }
                    else
                    {
                        // Option texts match without regard to case, so "Datetime" matches an
                        // entry shown as "DateTime".
                        var allowedSet = new HashSet<string>(allowed, StringComparer.OrdinalIgnoreCase);
                        dropDownList = allTypes
                            .Where(c => allowedSet.Contains(c.Text))
                            .ToList();
                    }
                }
            }
            else
                dropDownList = DataTypeList;

            // Just make sure we always have at least one thing selected
            if (dropDownList.Count > 0 && (string.IsNullOrEmpty(Value) || !dropDownList.Any(x => x.StringValue == Value)))
                Value = dropDownList.First().StringValue;

            return dropDownList;
        }

        /// <summary>
        /// Handles the change.
        /// </summary>
        /// <param name="args">The arguments.</param>
        private void HandleChange(ChangeEventArgs<string, SilverComboBoxModel> args)
        {
            // The callback is not awaited. The app-state notification runs before any asynchronous
            // work in the parent's handler finishes.
            OnDataTypeChange.InvokeAsync(args.Value);
            appState.InvokeDataTypeChanged();
        }

        /// <summary>
        /// Gets the mapped datatype CSS class.
        /// </summary>
        /// <returns>string</returns>
        private string GetDataTypeDropDownCssClass()
        {
            // If we have a gave a property, is it valid and if its tiny int is it simple
            if (Property != null)
            {
                string validation = dataTypeService.DataTypeValidation(Property, Solution);
                // Only two invalid cases are highlighted: tinyint not treated as boolean, and char
                // or nchar longer than one character. Other invalid results get no class.
                if (validation.StartsWith("Invalid"))
                {
                    if (Property.DbColumnInfo.DATA_TYPE == "tinyint" && !Property.TreatAsBoolean)
                        return $"e-error";
                    else if ((Property.DbColumnInfo.DATA_TYPE == "nchar" || Property.DbColumnInfo.DATA_TYPE == "char") && Property.Input.MaxLength > 1)
                        return $"e-error";
                }
            }

            // An empty class leaves the default dropdown styling.
            return "";
        }

        /// <summary>
        /// Revalidation can be raised outside the renderer's context. InvokeAsync moves the render
        /// onto it, and the flag lets ShouldRender allow it.
        /// </summary>
        private void RefreshRequest() => InvokeAsync(() =>
        {
            shouldRerender = true;
            StateHasChanged();
        });
        void IDisposable.Dispose()
        {
            // After OnParametersSet, Property is the subscribed instance, so this removes the
            // handlers added there.
            if (Property != null)
            {
                Property.RevalidateRequested -= RefreshRequest;
                Property.Input.RevalidateRequested -= RefreshRequest;
            }
        }
    }
}
