/*
 * Checks whether an OData endpoint answers and loads its XML metadata into an Edmx object graph,
 * then derives flat lists of entity types and entity sets from it. CheckServerStatus and
 * GetEdmxObject both send through SendAsync, which sends a plain GET when no profile id is given
 * and otherwise looks up the solution's authorization profile and hands the request to
 * OutgoingAuthorizationService. Edmx, Entities and EntitySetList form one cache keyed by solution,
 * profile, user and address, and a change of key clears all three. GetODataEntityType maps Edm
 * property types to short type names.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Models.ODataEditModel;
using Silver.Services;
using Silver.Services.Authorizations;

namespace Silver.Blazor.Editor.Services;

public class ODataService(IServiceProvider services) : IODataService
{
    public Edmx Edmx { get; set; }

    public List<EntityType> Entities { get; set; }

    public List<EntitySet> EntitySetList { get; set; }

    /// <summary>
    /// The key the cached Edmx and lists were loaded under, compared in GetEdmxObject to decide
    /// whether they still belong to the current request.
    /// </summary>
    private string metadataKey;

    /// <summary>
    /// Reports failures as data rather than exceptions: each returned dictionary has "Status" as
    /// the string "true" or "false" plus a "Message", and only authorization problems add
    /// "RequiresAuthorization". Exception types not caught below still propagate.
    /// </summary>
    public async Task<Dictionary<string, string>> CheckServerStatus(string fileServerAddress, string solutionId = null, string profileId = null, bool throwAuthorizationProblem = false)
    {
        if (!string.IsNullOrEmpty(fileServerAddress))
        {
            // Validate the URL
            if (!Uri.TryCreate(fileServerAddress, UriKind.Absolute, out var uriResult))
                return new Dictionary<string, string>
                {
                    { "Status", "false" },
                    { "Message", "Server API address is invalid" }
                };

            // Ensure the scheme is http or https
            if (uriResult.Scheme != Uri.UriSchemeHttp && uriResult.Scheme != Uri.UriSchemeHttps)
                return new Dictionary<string, string>
                {
                    { "Status", "false" },
                    { "Message", "Server API address scheme is invalid" }
                };

            // With a profile, redirects are not followed, so a 3xx reaches the status check as-is
            // and is reported as an error.
            using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = string.IsNullOrWhiteSpace(profileId) });
            // HttpClient reports this timeout as a TaskCanceledException, which is caught below.
            client.Timeout = TimeSpan.FromSeconds(30);

            try
            {
                // Use HttpClient to send the request
                using var response = await SendAsync(client, fileServerAddress, solutionId, profileId);

                // Check if the server is reachable
                if (response.IsSuccessStatusCode)
                    return new Dictionary<string, string>
                    {
                        { "Status", "true" },
                        { "Message", "OData server is available." }
                    };
                else
                    return new Dictionary<string, string>
                    {
                        { "Status", "false" },
                        { "Message", $"OData server returned an error: {response.StatusCode} - {response.ReasonPhrase}" }
                    };
            }
            catch (OutgoingAuthorizationProblemException problem)
            {
                // A bare throw keeps the original stack trace so the caller can run its own
                // sign-in handling.
                if (throwAuthorizationProblem) throw;
                return new Dictionary<string, string>
                {
                    { "Status", "false" },
                    { "RequiresAuthorization", problem.CanSignIn ? "true" : "false" },
                    { "Message", problem.CanSignIn ? "Authorization required. Click this indicator to sign in and check the OData domain." : problem.Message }
                };
            }
            catch (InvalidOperationException)
            {
                // Covers the missing-profile exception from SendAsync, and also GetRequiredService
                // when a service is not registered.
                return new Dictionary<string, string>
                {
                    { "Status", "false" },
                    { "Message", "Save the domain and its authentication profile, then authorize it in Security → Authorizations if sign-in is required." }
                };
            }
            catch (TaskCanceledException)
            {
                return new Dictionary<string, string>
                {
                    { "Status", "false" },
                    { "Message", "The OData server did not respond in time. Click to try again." }
                };
            }
            catch (HttpRequestException ex)
            {
                return new Dictionary<string, string>
                {
                    { "Status", "false" },
                    { "Message", "Failed to connect to the OData server: " + ex.Message }
                };
            }
        }
        else
        {
            return new Dictionary<string, string>
            {
                { "Status", "false" },
                { "Message", "Server API address is null" }
            };
        }
    }

    /// <summary>
    /// The profile is found by solution ID, then by profile ID, in the static application
    /// configuration; a missing solution or Authorizations gives a null profile and so an
    /// InvalidOperationException.
    /// </summary>
    private async Task<HttpResponseMessage> SendAsync(HttpClient client, string address, string solutionId, string profileId)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, address);
        try
        {
            if (string.IsNullOrWhiteSpace(profileId)) return await client.SendAsync(request);

            var solution = Silver.Configuration.SilverApplicationConfiguration.StaticApplicationConfiguration.Solutions
                .FirstOrDefault(item => item.ID == solutionId);
            var profile = solution?.Authorizations?.Profiles
                .FirstOrDefault(item => item.ProfileId == profileId);
            if (profile == null) throw new InvalidOperationException("The selected OData authentication no longer exists.");

            // A null logged-in user passes a null user id on to the authorization service.
            var loggedInUserId = services.GetRequiredService<IUserService>().GetLoggedInUser()?.LoggedInUserID.ToString();
            return await services.GetRequiredService<OutgoingAuthorizationService>()
                .SendAsync(solutionId, profile, loggedInUserId, request);
        }
        finally
        {
            // The request is disposed once sending finishes or fails; the returned response stays
            // with the caller, and both callers dispose it with using.
            request.Dispose();
        }
    }

    public async ValueTask<Edmx> GetEdmxObject(string fileServerAddress, string solutionId = null, string profileId = null)
    {
        // Uses GetService rather than GetRequiredService, so an unregistered user service yields a
        // null user id instead of throwing.
        var loggedInUserId = services.GetService<IUserService>()?.GetLoggedInUser()?.LoggedInUserID.ToString();
        // string.Join writes null parts as empty, e.g. solution "s1", no profile, user "7" and
        // address "addr" give "s1||7|addr".
        var key = string.Join("|", solutionId, profileId, loggedInUserId, fileServerAddress);
        if (metadataKey != key)
        {
            // All three are cleared together because the two list methods return any non-null
            // cached list and would otherwise keep data from the previous key.
            Edmx = null;
            Entities = null;
            EntitySetList = null;
            metadataKey = key;
        }
        // A failed load leaves Edmx null, so the next call with the same key requests again.
        if (Edmx != null)
            return Edmx;

        using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = string.IsNullOrWhiteSpace(profileId) });
        client.Timeout = TimeSpan.FromSeconds(30);
        try
        {
            // Send the GET request
            using var response = await SendAsync(client, fileServerAddress, solutionId, profileId);
            // Ensure the response indicates success
            response.EnsureSuccessStatusCode();

            // Deserialize the XML response to Edmx object
            var responseContent = await response.Content.ReadAsStringAsync();
            var serializer = new XmlSerializer(typeof(Edmx));
            using var stringReader = new StringReader(responseContent);
            var data = (Edmx)serializer.Deserialize(stringReader);
            if (data != null)
            {
                Edmx = data;
                // Each list is rebuilt from the new Edmx only if it is not already cached.
                GetAvailableEntities();
                GetAvailableEntitySetList();
            }
        }
        catch (HttpRequestException)
        {
            // Only logged; the caller gets null back.
            Console.WriteLine("Unable to load OData metadata.");
        }

        return Edmx;
    }

    /// <summary>
    /// Flattens the entity types of every schema in schema order and caches the result, including
    /// an empty list when no metadata is loaded.
    /// </summary>
    public List<EntityType> GetAvailableEntities()
    {
        if (Entities != null)
            return Entities;
        else
        {
            Entities = [];
            if (Edmx is { DataServices: not null })
            {
                foreach (var schema in Edmx.DataServices.Schema)
                {
                    if (schema.EntityType is { Count: > 0 })
                    {
                        foreach (var entity in schema.EntityType)
                        {
                            Entities.Add(entity);
                        }
                    }
                }
            }

            return Entities;
        }
    }

    public List<EntitySet> GetAvailableEntitySetList()
    {
        if (EntitySetList != null)
            return EntitySetList;
        else
        {
            EntitySetList = [];
            if (Edmx is { DataServices: not null })
            {
                // A null Schema collection gives no iterations instead of an exception.
                foreach (var schema in Edmx.DataServices.Schema ?? new List<Schema>())
                {
                    if (schema.EntityContainer?.EntitySetList != null)
                    {
                        EntitySetList.AddRange(schema.EntityContainer.EntitySetList);
                    }
                }
            }

            return EntitySetList;
        }
    }

    /// <summary>
    /// Lowercases the type and removes "edm.", so "Edm.Int32" becomes "int32" and maps to "int";
    /// byte, sbyte and int16 all map to "short", single and float to "double", and any unlisted
    /// type returns an empty string. Type must not be null.
    /// </summary>
    public string GetODataEntityType(Property property)
    {
        return property.Type.ToLower().Replace("edm.", "") switch
            {
                "int32" => "int",
                "int16" => "short",
                "sbyte" => "short",
                "int64" => "long",
                "binary" => "oledbimage",
                "double" => "double",
                "single" => "double",
                "float" => "double",
                "string" => "string",
                "boolean" => "bool",
                "decimal" => "decimal",
                "datetime" => "datetime",
                "datetimeoffset" => "datetimeoffset",
                "time" => "time",
                "guid" => "guid",
                "byte" => "short",
                _ => ""
            };
    }
}
