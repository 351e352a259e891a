/*
 * Tests the editor state service: each Invoke method raises its matching event, pending solutions
 * are tracked by ID until saved, and the application configuration is saved with a backup. Saving
 * writes to the paths named in the static application configuration, which each test swaps in
 * through a scope. The collection attribute keeps these tests from running in parallel with the
 * others in that collection, and a temp folder unique to each test instance is deleted on dispose.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Silver.Application;
using Silver.Blazor.Editor.Data;
using Silver.Configuration;
using Silver.Models.EditModel.Lookup;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The editor state: notifications, pending solutions and saving.</summary>
[Collection(StaticConfigurationCollection.Name)]
public class EditorAppStateTests : EditorTest
{
    /// <summary>
    /// A new GUID per test instance, so tests do not share files.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "silver-editor-" + Guid.NewGuid().ToString("N"));

    private IEditorAppState State => Services.GetRequiredService<IEditorAppState>();

    /// <summary>
    /// Deletes the folder and everything in it, if a test created it, before the base context
    /// disposes its services.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
        base.Dispose(disposing);
    }

    [Fact]
    public void InvokeCalls_RaiseTheirEvents()
    {
        var raised = new List<string>();
        State.DataTypeChanged += () => raised.Add("data type");
        State.BasementCallChanged += () => raised.Add("basement call");
        State.OnSuccessNotification += m => raised.Add("success " + m);
        State.OnErrorNotification += m => raised.Add("error " + m);
        State.SBCMethodUpdated += () => raised.Add("method");
        State.GPropertyTabSelected += s => raised.Add("tab " + s);

        State.InvokeDataTypeChanged();
        State.InvokeBasementCallChanged();
        State.InvokeSuccessNotification("saved");
        State.InvokeErrorNotification("failed");
        State.InvokeBSEMethodUpdated();
        State.InvokeGPropertyTabSelected(true);

        // The events fire in call order, and the tab event's bool prints as True.
        Assert.Equal(new[] { "data type", "basement call", "success saved", "error failed", "method", "tab True" }, raised);
    }

    [Fact] // a pending solution is kept until it is saved
    public void PendingSolution_IsKeptThenSavedAsJson()
    {
        // Points SolutionsFolder at this test's temp folder for the life of the scope.
        using var scope = new StaticConfigurationScope(new SilverApplicationConfiguration { SolutionsFolder = folder });
        var pended = new List<string>();
        State.SolutionPended += pended.Add;

        State.AddPendingSolution(Solution);
        // Adding the same solution twice keeps one ID in PendingSolutions but raises
        // SolutionPended both times.
        State.AddPendingSolution(Solution);
        // A lookup added after the solution was pended still reaches the saved file, so saving
        // writes the solution as it is at that moment.
        Solution.Lookups.Add(new LookUpEditModel { Name = "Colours" });
        Assert.Equal(new[] { "sample-shop" }, State.PendingSolutions);

        // Saving writes the solution as sample-shop.json in SolutionsFolder and clears its pending
        // mark.
        State.SaveSolution("sample-shop");

        var saved = JsonConvert.DeserializeObject<SilverSolution>(File.ReadAllText(Path.Combine(folder, "sample-shop.json")));
        Assert.Equal(new[] { "Countries", "CustomerStatus", "Colours" }, saved.Lookups.Select(l => l.Name));
        Assert.Equal(new[] { "sample-shop", "sample-shop" }, pended);
        Assert.False(State.IsSolutionPending("sample-shop"));
        Assert.Empty(State.PendingSolutions);
    }

    [Fact] // the application configuration is written, the previous file kept as .bak
    public void SaveApplicationConfiguration_WritesFileAndBackup()
    {
        string path = Path.Combine(folder, "config", "application.json");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "previous");
        using var scope = new StaticConfigurationScope(new SilverApplicationConfiguration
        {
            ConfigurationFilePath = path,
            SolutionsFolder = folder,
            Solutions = { Solution.Configuration }
        });

        // Called with true, the test expects the new JSON at the path and the file's previous text
        // kept beside it with .bak appended.
        State.SaveApplicationConfiguration(true);

        var saved = JsonConvert.DeserializeObject<SilverApplicationConfiguration>(File.ReadAllText(path));
        Assert.Equal(("sample-shop", folder), (saved.Solutions.Single().ID, saved.SolutionsFolder));
        Assert.Equal("previous", File.ReadAllText(path + ".bak"));
    }
}
