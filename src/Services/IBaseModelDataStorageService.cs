/*
 * Declares checks of whether a property is data storage: for a base entity, by Property or by
 * name, or for a business entity within a solution.
 */
using Silver.Blazor.Editor.Data;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Application;

namespace Silver.Blazor.Editor.Services
{
    public interface IBaseModelDataStorageService
    {
        bool IsDataStorage(BaseEntityEditModel be, Property property);
        bool IsDataStorage(BaseEntityEditModel be, string propertyName);
        bool IsDataStorage(SilverSolution solution, BusinessEntityEditModel bse, Property property);
    }
}
