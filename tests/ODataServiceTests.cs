/*
 * Starts a small in-process ASP.NET Core server once per test class and points the editor's OData
 * service at it. The tests check the status report for reachable, malformed, failing and
 * profile-bound addresses, and the entity and entity set lists read from the served metadata. The
 * server answers any path ending in /$metadata with a fixed EDMX document and returns a bare 500
 * for every other path, which the error test relies on. Tests that replace the process-wide static
 * application configuration join one collection with parallel runs turned off, and restore the old
 * value through a disposable scope.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Silver.Blazor.Editor.Services;
using Silver.Configuration;

namespace Silver.Blazor.Editor.Tests;

/// <summary>Tests that replace SilverApplicationConfiguration.StaticApplicationConfiguration run alone, one after another.</summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class StaticConfigurationCollection
{
    /// <summary>
    /// The same constant names the collection definition and the Collection attribute below, so the
    /// two always match.
    /// </summary>
    public const string Name = "StaticApplicationConfiguration";
}

/// <summary>Sets the static application configuration for one test and puts the previous one back.</summary>
public sealed class StaticConfigurationScope : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so this captures the configuration in
    /// force before the new one is assigned.
    /// </summary>
    private readonly SilverApplicationConfiguration previous = SilverApplicationConfiguration.StaticApplicationConfiguration;

    public StaticConfigurationScope(SilverApplicationConfiguration configuration)
        => SilverApplicationConfiguration.StaticApplicationConfiguration = configuration;

    /// <summary>
    /// Putting the captured value back lets the next test in the collection see the configuration
    /// the previous one found.
    /// </summary>
    public void Dispose() => SilverApplicationConfiguration.StaticApplicationConfiguration = previous;
}

/// <summary>A small OData source on 127.0.0.1: $metadata with two entity types and sets, a 500 on any other path.</summary>
public sealed class ODataServerFixture : IAsyncLifetime
{
    /// <summary>
    /// Customer has a key and a non-nullable Int32 Id, and Order has no key; the metadata test
    /// reads these names, types and the Nullable flag.
    /// </summary>
    private const string Metadata = """
        <?xml version="1.0" encoding="utf-8"?>
        <edmx:Edmx Version="4.0" xmlns:edmx="http://docs.oasis-open.org/odata/ns/edmx">
          <edmx:DataServices>
            <Schema Namespace="Shop" xmlns="http://docs.oasis-open.org/odata/ns/edm">
              <EntityType Name="Customer">
                <Key><PropertyRef Name="Id" /></Key>
                <Property Name="Id" Type="Edm.Int32" Nullable="false" />
                <Property Name="Name" Type="Edm.String" />
              </EntityType>
              <EntityType Name="Order">
                <Property Name="Total" Type="Edm.Decimal" />
              </EntityType>
              <EntityContainer Name="Container">
                <EntitySet Name="Customers" EntityType="Shop.Customer" />
                <EntitySet Name="Orders" EntityType="Shop.Order" />
              </EntityContainer>
            </Schema>
          </edmx:DataServices>
        </edmx:Edmx>
        """;

    /// <summary>
    /// Kept so DisposeAsync can stop the server when the class's tests are done.
    /// </summary>
    private WebApplication app;

    public string Address { get; private set; }

    public async Task InitializeAsync()
    {
        var builder = WebApplication.CreateSlimBuilder();
        // Clearing the providers keeps the server's request logging out of the test output.
        builder.Logging.ClearProviders();
        // Port 0 lets the operating system pick a free port; the real address is read from
        // app.Urls once the server has started.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        app = builder.Build();
        app.Run(context =>
        {
            // Matching only the end of the path lets the tests put any prefix, such as /odata,
            // before $metadata.
            if (context.Request.Path.Value.EndsWith("/$metadata"))
            {
                context.Response.ContentType = "application/xml";
                return context.Response.WriteAsync(Metadata);
            }
            // No body is written. The reason phrase in the expected message ("Internal Server
            // Error") is the standard one for status 500.
            context.Response.StatusCode = StatusCodes.Status500InternalServerError;
            return Task.CompletedTask;
        });
        await app.StartAsync();
        // A URL with no trailing slash, so the tests append paths that start with "/".
        Address = app.Urls.First();
    }

    public async Task DisposeAsync() => await app.DisposeAsync();
}

/// <summary>The OData server check and the reading of its metadata.</summary>
[Collection(StaticConfigurationCollection.Name)]
public class ODataServiceTests(ODataServerFixture server) : EditorTest, IClassFixture<ODataServerFixture>
{
    /// <summary>
    /// Resolved from the test's service container on each access.
    /// </summary>
    private IODataService OData => Services.GetRequiredService<IODataService>();

    [Fact]
    public async Task ReachableServer_IsAvailableAndItsMetadataParsed()
    {
        string address = server.Address + "/odata/$metadata";

        var status = await OData.CheckServerStatus(address);
        var edmx = await OData.GetEdmxObject(address);

        // The status dictionary holds strings, so success is the text "true", not a bool.
        Assert.Equal(("true", "OData server is available."), (status["Status"], status["Message"]));
        Assert.NotNull(edmx);
        Assert.Equal(new[] { "Customer", "Order" }, OData.GetAvailableEntities().Select(e => e.Name));
        Assert.Equal(new[] { "Customers:Shop.Customer", "Orders:Shop.Order" }, OData.GetAvailableEntitySetList().Select(s => s.Name + ":" + s.EntityType));
        // Entities[0] is Customer, and its Edm.Int32 and Edm.String properties map to "int" and
        // "string".
        Assert.Equal(new[] { "int", "string" }, OData.Entities[0].Property.Select(OData.GetODataEntityType));
        Assert.False(OData.Entities[0].Property[0].Nullable);
    }

    /// <summary>
    /// Each case fails before any request is sent: an empty string, text that is not a URI, and a
    /// URI whose scheme is not HTTP.
    /// </summary>
    [Theory] // the address is checked before anything is sent
    [InlineData("", "Server API address is null")]
    [InlineData("not an address", "Server API address is invalid")]
    [InlineData("ftp://127.0.0.1/odata", "Server API address scheme is invalid")]
    public async Task BadAddress_IsRefused(string address, string message)
    {
        var status = await OData.CheckServerStatus(address);

        Assert.Equal(("false", message), (status["Status"], status["Message"]));
    }

    [Fact] // an HTTP error status
    public async Task ServerError_IsReportedAndGivesNoMetadata()
    {
        string address = server.Address + "/broken";

        var status = await OData.CheckServerStatus(address);

        // The message combines the status code name and its reason phrase, as the 500 from the
        // fixture shows.
        Assert.Equal(("false", "OData server returned an error: InternalServerError - Internal Server Error"), (status["Status"], status["Message"]));
        // The same failing address yields no parsed metadata, only null.
        Assert.Null(await OData.GetEdmxObject(address));
    }

    [Theory] // a domain with an authentication profile
    [InlineData("no-such-profile", "Save the domain and its authentication profile", null)]
    [InlineData("catalog-sign-in", "Authorization required.", "true")]
    public async Task Profile_UnknownOrNeedingSignIn(string profileId, string message, string requiresAuthorization)
    {
        // For the length of this test, the static configuration holds only the test's solution.
        // The using declaration restores the previous configuration when the method ends, even
        // after a failed assertion.
        using var scope = new StaticConfigurationScope(new SilverApplicationConfiguration { Solutions = { Solution.Configuration } });

        var status = await OData.CheckServerStatus(server.Address + "/odata/$metadata", "sample-shop", profileId);

        Assert.Equal("false", status["Status"]);
        // Only the start of the message is compared, so any text after it does not matter.
        Assert.StartsWith(message, status["Message"]);
        // With an unknown profile the RequiresAuthorization key is absent, and GetValueOrDefault
        // turns that into the expected null.
        Assert.Equal(requiresAuthorization, status.GetValueOrDefault("RequiresAuthorization"));
    }
}
