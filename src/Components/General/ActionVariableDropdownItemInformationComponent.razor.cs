/*
 * Holds the ActionVariableMeta given by a parent so the Razor markup can show it.
 */
using Microsoft.AspNetCore.Components;

using Silver.Models.Actions;

namespace Silver.Blazor.Editor.Components.General
{
    public partial class ActionVariableDropdownItemInformationComponent : SilverSolutionComponentBase
    {
        [Parameter] public ActionVariableMeta ActionMeta { get; set; }
    }
}
