/*
 * Two editor services are taken from the test container and checked. The test for IAppUriUpdate
 * confirms that each Invoke method hands its UriInfo only to the subscribers of the matching
 * event. The tests for IBaseModelDataStorageService confirm that a property counts as data storage
 * only when it is the path that a file-server uploader points at. The theory breaks one of the two
 * conditions at a time.
 */
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Data;
using Silver.Blazor.Editor.Services;
using static Silver.Blazor.Editor.Data.UriInfo;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The URI announcements and the data-storage rule of file properties.</summary>
public class ServiceRuleTests : EditorTest
{
    [Fact]
    public void AppUriUpdate_HandsEachSubscriberItsUriInfo()
    {
        var uris = Services.GetRequiredService<IAppUriUpdate>();
        var got = new List<string>();
        uris.ControllerUriUpdate += u => got.Add("controller " + u.UriPath);
        uris.BSEUriUpdate += u => got.Add("bse " + u.UriPath);
        uris.BSEListUriUpdate += u => got.Add("list " + u.UriPath);
        uris.BaseEntityUriUpdate += u => got.Add("base " + u.UriPath);
        uris.LookupUriUpdate += u => got.Add("lookup " + u.UriPath);

        // UriPath joins the entity type, the name and the sub-path segments with slashes, for
        // example BusinessControllers, CustomerController, Methods, Save →
        // "BusinessControllers/CustomerController/Methods/Save". A null segment list leaves only
        // type/name.
        uris.InvokeControllerUriUpdate(new UriInfo(true, false, UriEntityType.BusinessControllers, "CustomerController", new() { "Methods", "Save" }));
        uris.InvokeBSEUriUpdate(new UriInfo(true, false, UriEntityType.BusinessEntities, "Customer", new() { "Security" }));
        ((AppUriUpdate)uris).InvokeBSEListUriUpdate(new UriInfo(false, true, UriEntityType.BusinessEntities, "Customer", new() { "Properties" }));
        uris.InvokeBaseEntityUriUpdate(new UriInfo(false, false, UriEntityType.BaseEntities, "Address", null));
        uris.InvokeLookupUriUpdate(new UriInfo(false, false, UriEntityType.Lookups, "Countries", null));

        // There is exactly one entry per invoke, in the same order, so no event reached another
        // event's subscriber.
        Assert.Equal(new[]
        {
            "controller BusinessControllers/CustomerController/Methods/Save", "bse BusinessEntities/Customer/Security",
            "list BusinessEntities/Customer/Properties", "base BaseEntities/Address", "lookup Lookups/Countries"
        }, got);
    }

    [Fact]
    public void DataStorage_IsThePropertyAFileServerUploaderPointsAt()
    {
        var storage = Services.GetRequiredService<IBaseModelDataStorageService>();
        var customer = Solution.BusinessEntities[0];
        // Both overloads are covered: one takes the solution, entity and property, and the other
        // takes a base entity and a property name. PhotoPath counts as data storage, while Name
        // does not.
        Assert.True(storage.IsDataStorage(Solution, customer, customer.GetBaseProperty("PhotoPath")));
        Assert.False(storage.IsDataStorage(Solution, customer, customer.GetBaseProperty("Name")));
        Assert.True(storage.IsDataStorage(Solution.BaseEntities[0], "PhotoPath"));
    }

    [Theory] // only an uploader that stores on the file server counts
    [InlineData("SilverFileUploader", "Database")]
    [InlineData("SilverTextBox", "FileServer")]
    public void DataStorage_NeedsAFileServerUploader(string control, string storageType)
    {
        // The Photo property of the first base entity is the uploader, and each case changes
        // either its control type or its storage type so that PhotoPath stops counting.
        var photo = Solution.BaseEntities[0].Properties.Property.Single(x => x.BaseEntityPropertyName == "Photo");
        photo.Input.ControlType = control;
        photo.DataStorageType = storageType;
        Assert.False(Services.GetRequiredService<IBaseModelDataStorageService>().IsDataStorage(Solution.BaseEntities[0], "PhotoPath"));
    }
}
