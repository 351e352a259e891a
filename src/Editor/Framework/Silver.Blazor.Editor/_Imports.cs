using Microsoft.AspNetCore.Components.Rendering;
using Silver.Blazor.Editor.Components.Shared.Common;
using Silver.Configuration;
using Silver.Models.EditModel;
using Silver.Models.ODataModel;
using Silver.Models.SaveEntity;
using Silver.Services;
namespace Silver.Blazor.Editor;
public class _Imports : SilverSolutionComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
