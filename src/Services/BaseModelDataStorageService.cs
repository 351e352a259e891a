/*
 * Decides whether a string property of a base entity is where a file-uploader property with
 * storage type "FileServer" stores its data. The entity-model overloads check the given model
 * directly, and the name overload looks the property up first. The solution overload finds the
 * entity through the injected edit service, matching the name of the business entity's first base
 * entity.
 */
using System.Linq;
using Silver.Application;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Services.EditorServices;

namespace Silver.Blazor.Editor.Services;

public class BaseModelDataStorageService : IBaseModelDataStorageService
{
    private readonly IBaseEntityEditService baseEES;

    public BaseModelDataStorageService(IBaseEntityEditService baseEES)
    {
        this.baseEES = baseEES;
    }

    public bool IsDataStorage(BaseEntityEditModel be, Property property)
    {
        if (property.DataType == "string")
        {
            var fileStoragePropertys = be.Properties.Property.Where(x => x.Input.ControlType == "SilverFileUploader" && x.DataStorageType == "FileServer");
            if (fileStoragePropertys != null && fileStoragePropertys.Count() > 0)
            {
                // A match needs a file-server uploader whose DataStorage equals this property's
                // name: an uploader with DataStorage "Photo" marks property Photo as storage.
                if (fileStoragePropertys.Any(p => p.DataStorage == property.BaseEntityPropertyName))
                {
                    return true;
                }
            }

        }
        return false;
    }

    public bool IsDataStorage(BaseEntityEditModel be, string propertyName)
    {
        // A name no property has gives false.
        var property = be.Properties.Property.FirstOrDefault(x => x.BaseEntityPropertyName == propertyName);
        if (property != null)
        {
            return IsDataStorage(be, property);
        }
        return false;
    }

    public bool IsDataStorage(SilverSolution solution, BusinessEntityEditModel bse, Property property)
    {

        var be = baseEES.GetBaseEntityList(solution);
        // First throws if the business entity lists no base entity.
        var curBe = be.FirstOrDefault(x => x.Name == bse.BaseEntity.First().Name);
        if (curBe != null)
        {

            return IsDataStorage(curBe, property);
        }
        return false;
    }
}
