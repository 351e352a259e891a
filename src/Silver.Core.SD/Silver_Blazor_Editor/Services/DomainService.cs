using Silver.Application;
using Silver.Models.EditModel.BusinessEntity.Properties;
using Silver.Models.EditModel;
using Silver.Models.ViewModels;
using Silver.Blazor.Editor.Data;
using Silver.Configuration;
using Silver.Models;
using System.ComponentModel;
using Silver.Models.Migrations;

namespace Silver.Blazor.Editor.Services
{
    public interface IDomainService
    {
        List<string> GetAvailableDomainNames(SilverSolution solution);
        List<SilverComboBoxModel> GetAvailableDomains(SilverSolution solution);
        Task<List<Property>> GetAvailablePropertyListAsync(SilverSolution solution, BaseEntityEditModel baseEntity);
        List<string> GetDomainsIdentifiers(SilverSolution solution, string domainName);
        List<OleDBEditModel> GetOldbDomainList(SilverSolution silverSolution);
        List<OdataEditModel> GetOdataDomainList(SilverSolution silverSolution);
        List<OleDBEditModel> GetOldbDomainList(string solutionId);
        List<DbTableInfo> GetOledbDataBaseTableSchema(string connectionString);
    }
}
