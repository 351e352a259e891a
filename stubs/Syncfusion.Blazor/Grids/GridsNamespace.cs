// Stand-in for Syncfusion Blazor, written from the callers in src/: src/ only has dead `using Syncfusion.Blazor.Grids;` lines.
namespace Syncfusion.Blazor.Grids;

internal static class GridsNamespace
{
}
