/*
 * Component deriving from SilverSolutionComponentBase whose render method adds nothing, so it
 * draws no markup.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Configuration;
using Silver.Models.EditModel;
using Silver.Services;
namespace Silver.Blazor.Editor;
public class _Imports : SilverSolutionComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
