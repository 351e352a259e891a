/*
 * Sets up the example editor web app, which serves Razor components with interactive server
 * rendering. It loads a sample solution from JSON, rewrites its directory paths to absolute ones
 * and puts it in the static application configuration. It signs in one sample user and registers
 * the solution, user service and editor services. It then builds the pipeline, which serves the
 * Bootstrap and Font Awesome files from node_modules.
 */
using Blazored.Toast;
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json;
using Silver.Application;
using Silver.BusinessEntities;
using Silver.Blazor.Editor.Components.General.FileManagement;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Example.Components;
using Silver.Blazor.Editor.Services;
using Silver.Blazor.ExtendedServices;
using Silver.Configuration;
using Silver.Models;
using Silver.Models.Template;
using Silver.Services;
using Silver.Services.Authorizations;
using Silver.Services.EditorServices;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

// The sample solution, read from its JSON file; its directory points at the example's own sample-files folder.
var solution = JsonConvert.DeserializeObject<SilverSolution>(File.ReadAllText(Path.Combine(builder.Environment.ContentRootPath, "sample-solution.json")));
// Path.Combine returns a rooted directory path unchanged, so only relative paths are resolved
// against the content root.
foreach (var directory in solution.Configuration.DirectoryManagement.Directories)
{
    directory.Path = Path.Combine(builder.Environment.ContentRootPath, directory.Path);
}
SilverApplicationConfiguration.StaticApplicationConfiguration = new SilverApplicationConfiguration
{
    Solutions = [solution.Configuration],
    SolutionsFolder = Path.Combine(builder.Environment.ContentRootPath, "saved-solutions"),
    ConfigurationFilePath = Path.Combine(builder.Environment.ContentRootPath, "saved-solutions", "application.json"),
};

// A signed-in sample user with a few security properties.
var users = new UserService();
users.SignIn(new SilverUserSession
{
    LoggedInUserID = Guid.NewGuid(),
    SecurityProperties = new BusinessEntityProperties
    {
        new BusinessEntityProperty { Name = "User id", MappingPropertyName = "UserId" },
        new BusinessEntityProperty { Name = "User name", MappingPropertyName = "UserName" },
        new BusinessEntityProperty { Name = "Company", MappingPropertyName = "CompanyId" },
    },
});

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddBlazoredToast();
// The registered solution is the instance whose directory paths were rewritten above.
builder.Services.AddSingleton(solution);
builder.Services.AddSingleton(new SilverApplication());
builder.Services.AddSingleton<IUserService>(users);
// Singletons are shared by every circuit; the scoped services after them get one instance per
// scope, which is each Blazor circuit under interactive server rendering.
builder.Services.AddSingleton<IEditorAppState, EditorAppState>();
builder.Services.AddSingleton<IAppUriUpdate, AppUriUpdate>();
builder.Services.AddScoped<IEditorService, EditorService>();
builder.Services.AddScoped<IBusinessEntityEditService, BusinessEntityEditService>();
builder.Services.AddScoped<IBaseEntityEditService, BaseEntityEditService>();
builder.Services.AddScoped<ISilverControllerEditService, SilverControllerEditService>();
builder.Services.AddScoped<ILookupEditService, LookupEditService>();
builder.Services.AddScoped<IBasementCallEditService, BasementCallEditService>();
builder.Services.AddScoped<IActionEditService, ActionEditService>();
builder.Services.AddScoped<ICssService, CssService>();
builder.Services.AddScoped<ISolutionService, SolutionService>();
builder.Services.AddScoped<ICardEditorService, CardEditorService>();
builder.Services.AddScoped<IDomainService, DomainService>();
builder.Services.AddScoped<IDataTypeService, DataTypeService>();
builder.Services.AddScoped<ISilverJsHandler, SilverJsHandler>();
builder.Services.AddScoped<IODataService, ODataService>();
builder.Services.AddScoped<OutgoingAuthorizationService>();
builder.Services.AddScoped<IFileManagementService, FileManagementService>();
builder.Services.AddScoped<FileManagerShareState>();
builder.Services.AddScoped<IBaseModelDataStorageService, BaseModelDataStorageService>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
// Bootstrap and Font Awesome from the npm packages that the build installs (package.json at the root).
string nodeModules = Path.Combine(builder.Environment.ContentRootPath, "..", "node_modules");
// Each pair maps a node_modules subfolder to the request path it is served under.
foreach (var (folder, path) in new[] { ("@fortawesome/fontawesome-free/css", "/fontawesome/css"), ("@fortawesome/fontawesome-free/webfonts", "/fontawesome/webfonts"), ("bootstrap/dist/css", "/bootstrap") })
{
    // GetFullPath resolves the ".." because PhysicalFileProvider needs an absolute path. It throws
    // if the folder is missing, so startup needs the npm install to have run.
    app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.GetFullPath(Path.Combine(nodeModules, folder))), RequestPath = path });
}
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
