/*
 * Declares an OData metadata service. It holds the parsed Edmx together with its entity type and
 * entity set lists, checks a server's status, fetches the Edmx from an address, and gives the
 * OData entity type name of a property.
 */
using Microsoft.AspNetCore.Components;
using Silver.Application;
using Silver.Blazor.Editor.Models.ODataEditModel;
using Silver.Configuration;
using Silver.Services;
using Silver.Blazor.Editor.Data;
using Blazored.Toast.Services;

namespace Silver.Blazor.Editor.Services
{
    public interface IODataService
    {
        Edmx Edmx { get; set; }
        List<EntityType> Entities { get; set; }
        List<EntitySet> EntitySetList { get; set; }

        /// <summary>
        /// solutionId and profileId default to null and throwAuthorizationProblem defaults to
        /// false, so a caller may pass only the address.
        /// </summary>
        Task<Dictionary<string, string>> CheckServerStatus(string fileServerAddress, string solutionId = null,
            string profileId = null, bool throwAuthorizationProblem = false);

        List<EntityType> GetAvailableEntities();
        List<EntitySet> GetAvailableEntitySetList();
        ValueTask<Edmx> GetEdmxObject(string fileServerAddress, string solutionId = null, string profileId = null);
        string GetODataEntityType(Property property);

    }
}
