/*
 * Code-behind for a Blazor row component that edits one SilverParameter; all of its state comes
 * from parent-supplied parameters plus the injected business entity edit service. The private
 * helpers look up entity properties to decide how the row behaves. CheckRequired checks the
 * parameter's Value against BSE. CheckForOleDBTypeOnly, GetBasePropertyByName and
 * CheckForIncomingAction look up the parameter's Name in TargetBse, where an "oledbimage" data
 * type changes the result.
 */
#region

using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Silver.Blazor.Editor.Models;
using Silver.Models;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.Enums;
using Silver.Models.SilverModels;
using Silver.Models.ViewModels;
using Silver.Services.EditorServices;

#endregion

namespace Silver.Blazor.Editor.Components.General.ParametersAndConditions;

public partial class ParameterRowComponent : SilverSolutionComponentBase
{
    [Parameter]
    public Silver.Models.Actions.IAction Action { get; set; }
    
    [Parameter]
    public List<Silver.Models.Actions.ActionVariableMeta> ActionVariableDataSource { get; set; }
    
    [Parameter]
    public IReadOnlyCollection<SilverParameterType> AllowedParameterTypes { get; set; }
    
    [Parameter]
    public bool HideRemoveButton { get; set; }
    
    [Parameter]
    public List<string> ExcludedProperties { get; set; }
    
    [Parameter]
    public EventCallback OnTargetChange { get; set; }
    
    [Parameter]
    public bool ShowLabel { get; set; }

    [Parameter]
    public bool ValueOnly { get; set; }

    [Parameter]
    public string PlaceHolder { get; set; }

    [Parameter]
    public SilverParameter Parameter { get; set; }

    [Inject]
    IBusinessEntityEditService businessEES { get; set; }

    [Parameter]
    public EventCallback<SilverParameter> OnRemove { get; set; }

    [Parameter]
    public string ValueContainerWidth { get; set; }

    [Parameter]
    public bool IsDeleteAble { get; set; }

    [Parameter]
    public bool IsOleDBTypeOnly { get; set; }

    [Parameter]
    public BusinessEntityEditModel BSE { get; set; }

    [Parameter]
    public BusinessEntityEditModel TargetBse { get; set; }

    [Parameter]
    public List<string> BeList { get; set; }

    [Parameter]
    public List<string> SbelList { get; set; }

    [Parameter]
    public bool IsNotRow { get; set; }

    /// <summary>
    /// Defaults to true, so a parent must pass false explicitly to turn it off.
    /// </summary>
    [Parameter]
    public bool IsConstraint { get; set; } = true;

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    /// <summary>
    /// Looks up the parameter's Value, not its Name, in BSE; for example, a Value naming a
    /// primary-key property yields true even if that property is not marked Required. An empty or
    /// null Value yields false without touching BSE, but a non-empty Value needs BSE to be set.
    /// </summary>
    private bool CheckRequired(SilverParameter property)
    {
        if (!string.IsNullOrEmpty(property.Value))
        {
            Silver.Models.EditModel.Property foundProperty = this.BSE.GetBaseProperty(property.Value);
            return foundProperty != null && (foundProperty.Required || foundProperty.PrimaryKey || foundProperty.IsIdentity);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The IsOleDBTypeOnly flag wins outright; otherwise the result is true only when TargetBse has
    /// a property named by Parameter.Name whose DataType is exactly "oledbimage".
    /// </summary>
    private bool CheckForOleDBTypeOnly()
    {
        if (this.IsOleDBTypeOnly)
        {
            return true;
        }
        else
        {
            if (this.TargetBse != null)
            {
                if (!string.IsNullOrEmpty(this.Parameter.Name))
                {
                    var prop = this.TargetBse.GetBaseProperty(this.Parameter.Name);
                    if (prop != null)
                    {
                        if (prop.DataType == "oledbimage")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Returns a fresh empty Property when Parameter.Value is empty; otherwise it returns
    /// TargetBse's property matching Parameter.Name, which can be null when no such property
    /// exists.
    /// </summary>
    private Silver.Models.EditModel.Property GetBasePropertyByName()
    {
        Silver.Models.EditModel.Property prop = new Silver.Models.EditModel.Property();
        if (!string.IsNullOrEmpty(this.Parameter.Value))
        {
            prop = TargetBse.GetBaseProperty(this.Parameter.Name);
        }
        return prop;
    }

    /// <summary>
    /// With no TargetBse the Action passes through unchanged; with one, it passes only for an
    /// "oledbimage" property, and an empty name or missing property yields null because the
    /// null-conditional comparison is false.
    /// </summary>
    private Silver.Models.Actions.IAction CheckForIncomingAction()
    {
        if (this.TargetBse != null)
        {
            if (!string.IsNullOrEmpty(this.Parameter.Name))
            {
                if (TargetBse.GetBaseProperty(this.Parameter.Name)?.DataType == "oledbimage")
                {
                    return this.Action;
                }
                else
                {
                    return null;
                }
            }
            else
                return null;
        }
        else
            return this.Action;
    }
}
