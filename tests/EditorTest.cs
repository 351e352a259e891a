/*
 * Base class for the editor tests: a bUnit context with the editor's services registered as
 * singletons, loose JS interop and the sample solution loaded afresh for each test.
 * RenderWithSolution cascades that solution before a test adds its own parameters, and a fixed
 * host environment points the web and content roots at the test output folder.
 */
using Blazored.Toast;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json;
using Silver.Application;
using Silver.Blazor.Editor.Components.General.FileManagement;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.ExtendedServices;
using Silver.Models.Template;
using Silver.Services;
using Silver.Services.Authorizations;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Tests;

/// <summary>
/// A bUnit context joined as the example host joins the library: the real services registered and the
/// example's sample solution cascaded to every rendered component.
/// </summary>
public abstract class EditorTest : BunitContext
{
    /// <summary>
    /// Read from JSON once per test class instance, and xUnit creates a new instance for each test,
    /// so a test can change the solution without affecting others.
    /// </summary>
    protected SilverSolution Solution { get; } = LoadSample();

    /// <summary>
    /// Kept in a property so tests can reach the same instance registered as IUserService below.
    /// </summary>
    protected UserService Users { get; } = new();

    protected EditorTest()
    {
        // In loose mode, JS calls with no setup return default results instead of throwing, so
        // tests set up only the calls whose results they need.
        JSInterop.Mode = JSRuntimeMode.Loose;
        DefaultWaitTimeout = TimeSpan.FromSeconds(10); // the first tests of a run share two cores with the runner's start-up
        Services.AddBlazoredToast();
        Services.AddSingleton(new SilverApplication());
        Services.AddSingleton<IUserService>(Users);
        // Every service is a singleton, so within one test all rendered components share one
        // instance of each, including the editor state.
        Services.AddSingleton<IEditorAppState, EditorAppState>();
        Services.AddSingleton<IAppUriUpdate, AppUriUpdate>();
        Services.AddSingleton<IEditorService, EditorService>();
        Services.AddSingleton<IBusinessEntityEditService, BusinessEntityEditService>();
        Services.AddSingleton<IBaseEntityEditService, BaseEntityEditService>();
        Services.AddSingleton<ISilverControllerEditService, SilverControllerEditService>();
        Services.AddSingleton<ILookupEditService, LookupEditService>();
        Services.AddSingleton<IBasementCallEditService, BasementCallEditService>();
        Services.AddSingleton<IActionEditService, ActionEditService>();
        Services.AddSingleton<ICssService, CssService>();
        Services.AddSingleton<ISolutionService, SolutionService>();
        Services.AddSingleton<ICardEditorService, CardEditorService>();
        Services.AddSingleton<IDomainService, DomainService>();
        Services.AddSingleton<IDataTypeService, DataTypeService>();
        Services.AddSingleton<ISilverJsHandler, SilverJsHandler>();
        Services.AddSingleton<IODataService, ODataService>();
        Services.AddSingleton<OutgoingAuthorizationService>();
        Services.AddSingleton<IFileManagementService, FileManagementService>();
        Services.AddSingleton<FileManagerShareState>();
        Services.AddSingleton<IBaseModelDataStorageService, BaseModelDataStorageService>();
        // No web host runs in a test, so this fixed environment is registered in its place.
        Services.AddSingleton<IWebHostEnvironment>(new TestHostEnvironment());
    }

    /// <summary>Renders a component with the sample solution cascaded, as the host's layout does.</summary>
    protected IRenderedComponent<T> RenderWithSolution<T>(Action<ComponentParameterCollectionBuilder<T>> parameters = null)
        where T : Microsoft.AspNetCore.Components.IComponent
        => Render<T>(p =>
        {
            // The solution is added first and the test's parameters after it; with no parameters
            // action, the component renders with the solution alone.
            p.AddCascadingValue(Solution);
            parameters?.Invoke(p);
        });

    /// <summary>The example's sample solution, copied beside the test assembly.</summary>
    public static SilverSolution LoadSample()
        => JsonConvert.DeserializeObject<SilverSolution>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sample-solution.json")));

    private sealed class TestHostEnvironment : IWebHostEnvironment
    {
        /// <summary>
        /// Both roots point at the test output folder, but both file providers are empty, so no
        /// files are served from disk.
        /// </summary>
        public string WebRootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "wwwroot");
        public IFileProvider WebRootFileProvider { get; set; } = new NullFileProvider();
        public string ApplicationName { get; set; } = "Silver.Blazor.Editor.Tests";
        public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
        public string ContentRootPath { get; set; } = AppContext.BaseDirectory;
        public string EnvironmentName { get; set; } = "Development";
    }
}
