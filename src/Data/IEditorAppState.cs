/*
 * Declares the editor's shared application state that components use to talk to each other. It
 * exposes the SilverApplication instance, a list of pending solution names and a list of
 * search-result ids. It also declares many events, most of them parameterless or carrying a bool,
 * a string or a MenuItem, that components subscribe to, with Invoke and other methods that raise
 * them. Saving of a solution or of the whole application configuration goes through the same
 * interface.
 */
using Silver.Application;
using Silver.Blazor.Editor.Services;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models;
using Silver.Models.ViewModels;
using Syncfusion.Blazor.Navigations;

namespace Silver.Blazor.Editor.Data
{
    /// <summary>
    /// UTILITÀ PER GESTIONE SOLUZIONI
    /// </summary>
    public interface IEditorAppState
    {
        event Action<MenuItem> OnMenuItemClick;
        event Action<string> OnSuccessNotification;
        event Action<string> OnErrorNotification;
        event Action<bool> BListAccordionSelected;
        event Action<bool> GPropertyTabSelected;
        event Action<bool> GModelAccordionSelected;
        event Action OnProjectUpdate;
        event Action OnSolutionUpdate;
        event Action OnApplicationReload;
        event Action BSESecurityUpdated;
        event Action BSEListUpdated;
        event Action BSEBaseEntityUpdated;
        event Action SBCMethodUpdated;
        event Action SBCListUpdated;
        event Action BEPromoted;
        event Action BSEPromoted;
        event Action DataTypeChanged;
        event Action BasementCallChanged;
        event Action<string> SolutionPended;

        /// <summary>
        /// AppInstance is get-only, while PendingSolutions and SearchResultFound also have setters,
        /// so they can be replaced wholesale as well as changed through the methods below.
        /// </summary>
        SilverApplication AppInstance { get; }
        List<string> PendingSolutions { get; set; }

        List<Guid> SearchResultFound { get; set; }

        void InvokeListAccordionSelected(bool state);
        void InvokeGPropertyTabSelected(bool state);
        void InvokeGModelAccordionSelected(bool state);
        void InvokeSuccessNotification(string msg);
        void InvokeErrorNotification(string msg);
        void InvokeSolutionUpdate();
        void InvokeBSEMethodUpdated();
        void InvokeBSESecurityUpdated();
        void InvokeBSEListUpdated();
        void InvokeBSEBaseEntityUpdated();
        void InvokeSBCMethodUpdated();
        void InvokeSBCListUpdated();
        void InvokeBEPromoted();
        void InvokeBSEPromoted();
        void InvokeProjectUpdate();
        void InvokeDataTypeChanged();
        void InvokeBasementCallChanged();
        /// <summary>
        /// A pending solution can be added as an object or by name, while IsSolutionPending and
        /// RemovePendingSolution take only the name.
        /// </summary>
        void AddPendingSolution(SilverSolution solution);
        void AddPendingSolution(string solutionName);
        void ClickMenuItem(MenuItem menuItem);
        bool IsSolutionPending(string solutionName);
        void RemovePendingSolution(string solutionName);
        void SaveApplicationConfiguration(bool saveBackup);
        void SaveSolution(SilverSolution solution);
        void SaveSolution(string solutionId);
        void AddSearchResult(Guid id);
        /// <summary>
        /// Clone is generic over any T, with no constraint declared.
        /// </summary>
        T Clone<T>(T obj);
    }
}
