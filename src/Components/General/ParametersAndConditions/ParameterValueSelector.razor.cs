/*
 * Renders two table cells for editing one SilverParameter: the first holds a split-button menu for
 * choosing the parameter's type, and the second holds an editor that matches the current type. A
 * type appears in the menu only when it passes AllowedParameterTypes and, for some types, only
 * when the data it needs was supplied. SelectType writes the chosen type into Parameter, and the
 * re-render that follows swaps the editor; each editor writes its value straight back into
 * Parameter.Value. OnParametersSet forces the IncomingVariables type when IncomingVariableMetaOnly
 * or IsOleDBTypeOnly is set. Only the business-entity and security editors notify the parent
 * through OnValueChange.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.General.SilverVariable;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.Models.Actions;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.SilverModels;
using Silver.Models.ViewModels;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.General.ParametersAndConditions
{
    public class ParameterValueSelector : SilverSolutionComponentBase
    {
        [Parameter]
        public Silver.Models.Actions.IAction Action { get; set; }
        [Parameter]
        public List<ActionVariableMeta> ActionVariableDataSource { get; set; }
        [Parameter]
        public List<string> BusinessEntityList { get; set; }
        [Parameter]
        public List<string> SbelList { get; set; }

        [Parameter]
        public BusinessEntityEditModel BusinessEntityEditModel { get; set; }

        /// <summary>
        /// The component edits this object in place rather than copying it; BuildRenderTree reads
        /// its ParameterType and Value without a null check, so it must be set before rendering.
        /// </summary>
        [Parameter]
        public SilverParameter Parameter { get; set; }

        /// <summary>
        /// Inserted verbatim into the value cell's inline style; for example, "300px" gives
        /// "width:300px; vertical-align:middle;", and null or empty gives "width:;
        /// vertical-align:middle;".
        /// </summary>
        [Parameter]
        public string ValueContainerWidth { get; set; }

        [Parameter]
        public EventCallback OnValueChange { get; set; }

        [Parameter]
        public bool IncomingVariableMetaOnly { get; set; }

        /// <summary>
        /// When true, the type menu is hidden and the value cell always shows the action-variable
        /// dropdown, whatever type the parameter held before.
        /// </summary>
        [Parameter]
        public bool IsOleDBTypeOnly { get; set; }

        /// <summary>
        /// Null allows every type, while an empty collection allows none, which leaves the split
        /// button with no items.
        /// </summary>
        [Parameter]
        public IReadOnlyCollection<SilverParameterType> AllowedParameterTypes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "align", "left");
            builder.AddAttribute(2, "class", "parameter-type-container");
            builder.AddAttribute(3, "style", "vertical-align:middle;");
            // In OLE DB mode this first cell is still emitted, but empty, so the table keeps its
            // column layout.
            if (!IsOleDBTypeOnly)
            {
                builder.OpenComponent<SfSplitButton>(4);
                // The button label is the enum name of the current type, so it changes as soon as
                // SelectType sets a new type and the component re-renders.
                builder.AddComponentParameter(5, "Content", Parameter.ParameterType.ToString());
                builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(splitButtonBuilder =>
                {
                    splitButtonBuilder.OpenComponent<SplitButtonEvents>(7);
                    // Item clicks are routed to SelectType; because this component is the
                    // receiver, it re-renders afterwards, and that re-render picks the new editor.
                    splitButtonBuilder.AddComponentParameter(8, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, SelectType));
                    splitButtonBuilder.CloseComponent();
                    splitButtonBuilder.AddMarkupContent(9, "\n            ");
                    splitButtonBuilder.OpenComponent<DropDownMenuItems>(10);
                    splitButtonBuilder.AddComponentParameter(11, "ChildContent", (RenderFragment)(itemsBuilder =>
                    {
                        // Each menu item uses three sequence numbers (sequence, +1 and +2), so the
                        // literals step by three from 12 to 30 and fill 12–32; that is why the
                        // next literal outside the menu is 33.
                        if (IsTypeAllowed(SilverParameterType.DynamicVariable))
                        {
                            AddTypeMenuItem(itemsBuilder, 12, SilverParameterType.DynamicVariable);
                        }
                        // Types that need extra data are offered only when it is present; for
                        // example, a BusinessEntityList that is empty or null hides that entry
                        // even when the type is allowed.
                        if (Action != null && IsTypeAllowed(SilverParameterType.IncomingVariables))
                        {
                            AddTypeMenuItem(itemsBuilder, 15, SilverParameterType.IncomingVariables);
                        }
                        if (BusinessEntityEditModel != null && IsTypeAllowed(SilverParameterType.BusinessEntity))
                        {
                            AddTypeMenuItem(itemsBuilder, 18, SilverParameterType.BusinessEntity);
                        }
                        if (BusinessEntityList != null && BusinessEntityList.Count > 0 && IsTypeAllowed(SilverParameterType.BusinessEntityList))
                        {
                            AddTypeMenuItem(itemsBuilder, 21, SilverParameterType.BusinessEntityList);
                        }
                        if (SbelList != null && SbelList.Count > 0 && IsTypeAllowed(SilverParameterType.SbelList))
                        {
                            AddTypeMenuItem(itemsBuilder, 24, SilverParameterType.SbelList);
                        }
                        if (IsTypeAllowed(SilverParameterType.Security))
                        {
                            AddTypeMenuItem(itemsBuilder, 27, SilverParameterType.Security);
                        }
                        if (IsTypeAllowed(SilverParameterType.Constant))
                        {
                            AddTypeMenuItem(itemsBuilder, 30, SilverParameterType.Constant);
                        }
                    }));
                    splitButtonBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(33, "\n");

            builder.OpenElement(34, "td");
            builder.AddAttribute(35, "class", "parameter-value-container w-100");
            // Null or empty collapses to an empty string so the concatenation below never inserts
            // the word null.
            var width = !string.IsNullOrEmpty(ValueContainerWidth) ? ValueContainerWidth : "";
            builder.AddAttribute(36, "style", "width:" + width + "; vertical-align:middle;");
            if (IsOleDBTypeOnly)
            {
                builder.OpenComponent<ActionVariableDropdownList>(37);
                builder.AddComponentParameter(38, "Action", Action);
                builder.AddComponentParameter(39, "IsDataSource", true);
                builder.AddComponentParameter(40, "DataSource", ActionVariableDataSource);
                builder.AddComponentParameter(41, "Value", Parameter.Value);
                // The picked variable is stored directly in Parameter.Value; OnValueChange is not
                // raised on this path.
                builder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Parameter.Value = value));
                builder.CloseComponent();
            }
            else
            {
                // A type with no case here, such as BasementCall, renders an empty value cell.
                switch (Parameter.ParameterType)
                {
                    case SilverParameterType.DynamicVariable:
                        builder.OpenComponent<SilverDynamicVariableTextbox>(43);
                        builder.AddComponentParameter(44, "Text", Parameter.Value);
                        builder.AddComponentParameter(45, "TextChanged", EventCallback.Factory.Create<string>(this, value => Parameter.Value = value));
                        builder.CloseComponent();
                        break;

                    case SilverParameterType.IncomingVariables:
                        builder.OpenComponent<ActionVariableDropdownList>(46);
                        builder.AddComponentParameter(47, "Action", Action);
                        builder.AddComponentParameter(48, "IsDataSource", true);
                        // Text files are offered only when the action is a DataParserAction.
                        builder.AddComponentParameter(49, "IncludeTextFiles", TextFileCheck());
                        builder.AddComponentParameter(50, "DataSource", ActionVariableDataSource);
                        builder.AddComponentParameter(51, "Value", Parameter.Value);
                        builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Parameter.Value = value));
                        builder.CloseComponent();
                        break;

                    case SilverParameterType.BusinessEntity:
                        builder.OpenComponent<BusinessEntityPropertyDropDown>(53);
                        builder.AddComponentParameter(54, "BusinessEntity", BusinessEntityEditModel);
                        // ValueHasChanged only tells the parent through OnValueChange that
                        // something changed; storing the new string is handled separately by the
                        // ValueChanged parameter below.
                        builder.AddComponentParameter(55, "ValueHasChanged", EventCallback.Factory.Create<SilverComboBoxModel>(this, ValueChanged));
                        builder.AddComponentParameter(56, "Value", Parameter.Value);
                        // A plain delegate is passed here instead of an EventCallback, so storing
                        // the value does not by itself schedule a re-render of this component,
                        // unlike the setters in the other branches.
                        builder.AddComponentParameter(57, "ValueChanged", new Action<string>(value => Parameter.Value = value));
                        builder.CloseComponent();
                        break;

                    case SilverParameterType.BusinessEntityList:
                        builder.OpenComponent<SfDropDownList<string, string>>(58);
                        builder.AddComponentParameter(59, "DataSource", BusinessEntityList);
                        builder.AddComponentParameter(60, "Value", Parameter.Value);
                        builder.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Parameter.Value = value));
                        // ValueExpression points at Parameter.Value, as the @bind-Value syntax
                        // would, so the Syncfusion input can identify the bound field.
                        builder.AddComponentParameter(62, "ValueExpression", (Expression<Func<string>>)(() => Parameter.Value));
                        builder.CloseComponent();
                        break;

                    case SilverParameterType.SbelList:
                        builder.OpenComponent<SfDropDownList<string, string>>(63);
                        builder.AddComponentParameter(64, "DataSource", SbelList);
                        builder.AddComponentParameter(65, "Value", Parameter.Value);
                        builder.AddComponentParameter(66, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Parameter.Value = value));
                        builder.AddComponentParameter(67, "ValueExpression", (Expression<Func<string>>)(() => Parameter.Value));
                        builder.CloseComponent();
                        break;

                    case SilverParameterType.Security:
                        builder.OpenComponent<SecurityPropertiesDropdown>(68);
                        builder.AddComponentParameter(69, "ValueHasChanged", EventCallback.Factory.Create<string>(this, ValueChanged));
                        builder.AddComponentParameter(70, "Value", Parameter.Value);
                        builder.AddComponentParameter(71, "ValueChanged", new Action<string>(value => Parameter.Value = value));
                        builder.CloseComponent();
                        break;

                    case SilverParameterType.Constant:
                        builder.OpenComponent<SfTextBox>(72);
                        builder.AddComponentParameter(73, "Value", Parameter.Value);
                        builder.AddComponentParameter(74, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Parameter.Value = value));
                        builder.AddComponentParameter(75, "ValueExpression", (Expression<Func<string>>)(() => Parameter.Value));
                        builder.CloseComponent();
                        break;
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// The Id and Text of each menu item are both the enum name, and SelectType matches on Id,
        /// so that name is the only link between the menu and the type that gets set.
        /// </summary>
        private static void AddTypeMenuItem(RenderTreeBuilder builder, int sequence, SilverParameterType parameterType)
        {
            builder.OpenComponent<DropDownMenuItem>(sequence);
            builder.AddComponentParameter(sequence + 1, "Id", parameterType.ToString());
            builder.AddComponentParameter(sequence + 2, "Text", parameterType.ToString());
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns true for every type when no restriction list was given; otherwise it returns
        /// true only for types contained in the list.
        /// </summary>
        private bool IsTypeAllowed(SilverParameterType parameterType)
        {
            return AllowedParameterTypes == null || AllowedParameterTypes.Contains(parameterType);
        }

        /// <summary>
        /// Maps the clicked item's Id back to an enum value by comparing it with nameof strings;
        /// for example, the Id "Constant" sets the Constant type. An unknown Id leaves the type
        /// unchanged. Parameter.Value is not cleared, so the new editor starts with the previous
        /// type's value.
        /// </summary>
        private async Task SelectType(MenuEventArgs args)
        {
            var id = args.Item.Id;
            switch (id)
            {
                case nameof(SilverParameterType.DynamicVariable):
                    Parameter.ParameterType = SilverParameterType.DynamicVariable;
                    break;

                case nameof(SilverParameterType.IncomingVariables):
                    Parameter.ParameterType = SilverParameterType.IncomingVariables;
                    break;

                case nameof(SilverParameterType.BusinessEntity):
                    Parameter.ParameterType = SilverParameterType.BusinessEntity;
                    break;

                case nameof(SilverParameterType.BusinessEntityList):
                    Parameter.ParameterType = SilverParameterType.BusinessEntityList;
                    break;

                case nameof(SilverParameterType.SbelList):
                    Parameter.ParameterType = SilverParameterType.SbelList;
                    break;

                case nameof(SilverParameterType.BasementCall):
                    Parameter.ParameterType = SilverParameterType.BasementCall;
                    break;

                case nameof(SilverParameterType.Security):
                    Parameter.ParameterType = SilverParameterType.Security;
                    break;

                case nameof(SilverParameterType.Constant):
                    Parameter.ParameterType = SilverParameterType.Constant;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Raises the parent's OnValueChange with no argument, whatever value the child editor
        /// reported.
        /// </summary>
        private async Task ValueChanged()
        {
            await this.OnValueChange.InvokeAsync();
        }

        /// <summary>
        /// This runs every time the parent supplies parameters, so a forced type is applied again
        /// on each parent render and replaces any type chosen from the menu.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (IncomingVariableMetaOnly)
            {
                //Force to incoming variable type
                if (Parameter != null)
                {
                    Parameter.ParameterType = SilverParameterType.IncomingVariables;
                }
            }

            if (IsOleDBTypeOnly)
            {
                // Unlike the branch above, this one dereferences Parameter without checking it for
                // null.
                Parameter.ParameterType = SilverParameterType.IncomingVariables;
            }
        }

        /// <summary>
        /// The is test returns false for a null Action, so the result is true only for a
        /// DataParserAction instance.
        /// </summary>
        private bool FileCollectionCheck()
        {
            if (Action is DataParserAction)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Uses the same rule as FileCollectionCheck; the result feeds IncludeTextFiles on the
        /// incoming-variables dropdown.
        /// </summary>
        private bool TextFileCheck()
        {
            if (Action is DataParserAction)
            {
                return true;
            }

            return false;
        }
    }
}
