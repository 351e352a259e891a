using Newtonsoft.Json;
using Silver.Application;
using Silver.Configuration;
using Syncfusion.Blazor.Navigations;

namespace Silver.Blazor.Editor.Data
{
    /// <summary>
    /// Shared state of the editor: raises the editor's notifications, keeps the solutions
    /// with unsaved changes and saves solutions and the application configuration as JSON.
    /// </summary>
    public class EditorAppState : IEditorAppState
    {
        /// <summary>
        /// Solution instances are keyed by ID. This dictionary is also the lock for the
        /// PendingSolutions list, which can hold IDs with no kept instance.
        /// </summary>
        private readonly Dictionary<string, SilverSolution> pendingSolutions = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorAppState"/> class.
        /// </summary>
        /// <param name="app">The application the editor works on.</param>
        public EditorAppState(SilverApplication app)
        {
            AppInstance = app;
        }

        public event Action<MenuItem> OnMenuItemClick;
        public event Action<string> OnSuccessNotification;
        public event Action<string> OnErrorNotification;
        public event Action<bool> BListAccordionSelected;
        public event Action<bool> GPropertyTabSelected;
        public event Action<bool> GModelAccordionSelected;
        public event Action OnProjectUpdate;
        public event Action OnSolutionUpdate;
        public event Action OnApplicationReload;
        public event Action BSESecurityUpdated;
        public event Action BSEListUpdated;
        public event Action BSEBaseEntityUpdated;
        public event Action SBCMethodUpdated;
        public event Action SBCListUpdated;
        public event Action BEPromoted;
        public event Action BSEPromoted;
        public event Action DataTypeChanged;
        public event Action BasementCallChanged;
        public event Action<string> SolutionPended;

        /// <summary>
        /// Gets the application the editor works on.
        /// </summary>
        public SilverApplication AppInstance { get; }

        /// <summary>
        /// Gets or sets the IDs of the solutions with unsaved changes.
        /// </summary>
        public List<string> PendingSolutions { get; set; } = new();

        /// <summary>
        /// Gets or sets the IDs found by the last search.
        /// </summary>
        public List<Guid> SearchResultFound { get; set; } = new();

        /// <summary>
        /// Events are raised synchronously on the caller's thread, and nothing happens without
        /// subscribers.
        /// </summary>
        public void InvokeListAccordionSelected(bool state) => BListAccordionSelected?.Invoke(state);
        public void InvokeGPropertyTabSelected(bool state) => GPropertyTabSelected?.Invoke(state);
        public void InvokeGModelAccordionSelected(bool state) => GModelAccordionSelected?.Invoke(state);
        public void InvokeSuccessNotification(string msg) => OnSuccessNotification?.Invoke(msg);
        public void InvokeErrorNotification(string msg) => OnErrorNotification?.Invoke(msg);
        public void InvokeSolutionUpdate() => OnSolutionUpdate?.Invoke();

        /// <summary>
        /// Raises <see cref="SBCMethodUpdated"/>: the interface has no separate event for the methods of a business entity.
        /// </summary>
        public void InvokeBSEMethodUpdated() => SBCMethodUpdated?.Invoke();
        public void InvokeBSESecurityUpdated() => BSESecurityUpdated?.Invoke();
        public void InvokeBSEListUpdated() => BSEListUpdated?.Invoke();
        public void InvokeBSEBaseEntityUpdated() => BSEBaseEntityUpdated?.Invoke();
        public void InvokeSBCMethodUpdated() => SBCMethodUpdated?.Invoke();
        public void InvokeSBCListUpdated() => SBCListUpdated?.Invoke();
        public void InvokeBEPromoted() => BEPromoted?.Invoke();
        public void InvokeBSEPromoted() => BSEPromoted?.Invoke();
        public void InvokeProjectUpdate() => OnProjectUpdate?.Invoke();
        public void InvokeDataTypeChanged() => DataTypeChanged?.Invoke();
        public void InvokeBasementCallChanged() => BasementCallChanged?.Invoke();

        public void ClickMenuItem(MenuItem menuItem) => OnMenuItemClick?.Invoke(menuItem);

        /// <summary>
        /// Keeps the solution until it is saved and marks its ID as pending.
        /// </summary>
        /// <param name="solution">The changed solution.</param>
        public void AddPendingSolution(SilverSolution solution)
        {
            // A solution without a configuration or ID is ignored.
            string id = solution?.Configuration?.ID;
            if (string.IsNullOrEmpty(id))
                return;

            lock (pendingSolutions)
                pendingSolutions[id] = solution;
            AddPendingSolution(id);
        }

        /// <summary>
        /// Marks the solution ID as pending (once) and raises <see cref="SolutionPended"/>.
        /// </summary>
        /// <param name="solutionName">The solution ID.</param>
        public void AddPendingSolution(string solutionName)
        {
            if (string.IsNullOrEmpty(solutionName))
                return;

            lock (pendingSolutions)
            {
                if (!PendingSolutions.Contains(solutionName))
                    PendingSolutions.Add(solutionName);
            }
            // Raised outside the lock, and also when the ID was already pending.
            SolutionPended?.Invoke(solutionName);
        }

        public bool IsSolutionPending(string solutionName)
        {
            lock (pendingSolutions)
                return PendingSolutions.Contains(solutionName);
        }

        public void RemovePendingSolution(string solutionName)
        {
            lock (pendingSolutions)
            {
                PendingSolutions.Remove(solutionName);
                // Unknown IDs are ignored by both removals.
                pendingSolutions.Remove(solutionName);
            }
        }

        /// <summary>
        /// Writes the application configuration to its file, first copying the existing file to "&lt;path&gt;.bak" when asked.
        /// </summary>
        /// <param name="saveBackup">Whether to keep a copy of the previous file.</param>
        public void SaveApplicationConfiguration(bool saveBackup)
        {
            var configuration = SilverApplicationConfiguration.StaticApplicationConfiguration;
            string path = configuration.ConfigurationFilePath;
            // Any earlier ".bak" file is overwritten.
            if (saveBackup && File.Exists(path))
                File.Copy(path, path + ".bak", true);

            // GetFullPath comes first because a bare file name such as "app.json" has an empty
            // directory name, which CreateDirectory rejects.
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            File.WriteAllText(path, JsonConvert.SerializeObject(configuration, Formatting.Indented));
        }

        /// <summary>
        /// Writes the solution to &lt;SolutionsFolder&gt;/&lt;ID&gt;.json and removes it from the pending solutions.
        /// </summary>
        /// <param name="solution">The solution to save.</param>
        public void SaveSolution(SilverSolution solution)
        {
            // The solution and its configuration must not be null. An ID of "Sales" is written to
            // "<SolutionsFolder>/Sales.json".
            string id = solution.Configuration.ID;
            string folder = SilverApplicationConfiguration.StaticApplicationConfiguration.SolutionsFolder;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, id + ".json"), JsonConvert.SerializeObject(solution, Formatting.Indented));
            // Removed only after the write succeeds; if the write throws, the solution stays
            // pending.
            RemovePendingSolution(id);
        }

        /// <summary>
        /// Saves the pending solution with the given ID; does nothing when no such solution is kept.
        /// </summary>
        /// <param name="solutionId">The solution ID.</param>
        public void SaveSolution(string solutionId)
        {
            // The lock is held during the write. The nested lock in RemovePendingSolution is taken
            // on the same thread, and locks are reentrant, so it does not block.
            lock (pendingSolutions)
                if (solutionId != null && pendingSolutions.TryGetValue(solutionId, out var solution))
                    SaveSolution(solution);
        }

        /// <summary>
        /// Not locked; the same ID can be added twice.
        /// </summary>
        public void AddSearchResult(Guid id) => SearchResultFound.Add(id);

        /// <summary>
        /// Returns a deep copy made by a JSON round trip.
        /// </summary>
        public T Clone<T>(T obj) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
    }
}
