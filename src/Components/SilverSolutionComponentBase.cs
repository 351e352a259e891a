using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Silver.Application;
using Silver.Blazor.Editor.Components;
using Silver.Blazor.Editor.Data;
using Silver.Configuration;

namespace Silver.Blazor.Editor.Components
{
    /// <summary>
    /// Renders a fixed "Under Development" notice and reads nothing from the solution.
    /// </summary>
    public class UnderDevelopment : SilverSolutionComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"jumbotron jumbotron-fluid w-100\"><div class=\"container\"><h1 class=\"display-4\">Under Development!</h1>\n        <p class=\"lead\">This part is not developed yet</p></div></div>");
        }
    } 
}

namespace Silver.Blazor.Editor
{
    /// <summary>
    /// Base class of the editor components: gives each component the solution it edits,
    /// cascaded by the host.
    /// </summary>
    public abstract class SilverSolutionComponentBase : ComponentBase
    {
        /// <summary>
        /// Gets or sets the solution being edited.
        /// </summary>
        [CascadingParameter] public SilverSolution Solution { get; set; }
    }
}
