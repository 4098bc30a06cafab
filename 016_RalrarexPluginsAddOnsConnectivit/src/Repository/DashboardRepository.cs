using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Events;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Caliburn.Micro;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository
{
    /// <summary>
    /// Holds the dashboards of one device, which template is used for new ones, and the last
    /// dashboard used per device, and writes all of it back into the same configuration object it
    /// was given.
    /// </summary>
    public class DashboardRepository : PropertyChangedBase, IDashboardRepository, IDisposable
    {
        public const string EmptyDashboardName = "Empty dashboard";

        public const string DefaultNewDashboardName = "Default dashboard";

        private readonly DashboardConfiguration _config;
        private readonly PropertyChangedDistributor _pcd;
        private readonly IDashboardViewModelFactory _viewModelFactory;

        private IDashboardViewModel _currentDashboard;
        private PropertyChangedDistributor _currentDashboardPcd;

        /// <summary>
        /// constructor
        /// to manipulate collection with configuration of dashboards this constructor is used
        /// </summary>
        /// <param name="deviceIdInfo">identifier of the device</param>
        /// <param name="sourceCollection">data source container with more sources</param>
        /// <param name="config">configuration of dashbords from persistance layer</param>
        /// <param name="defaultDashboards">dashboard settings with info how to show certain content
        /// it depends on the product which ones are the defaults in which positions (needed to calculate layout)</param>
        /// <param name="viewModelFactory">functions to create dashboard used</param>
        public DashboardRepository(
             DeviceIdInfo deviceIdInfo,
             ITreeSourceCollection sourceCollection,
             DashboardConfiguration config,
             IEnumerable<DashboardData> defaultDashboards,
             IDashboardViewModelFactory viewModelFactory)
        {
            _viewModelFactory = viewModelFactory;

            // The configuration is changed in place both here and in GetPersistentData, so the
            // caller's object and this repository always share state.
            _config = config ?? throw new ArgumentNullException("config");

            DeviceIdInfo = deviceIdInfo;
            SourceCollection = sourceCollection ?? throw new ArgumentNullException("sourceCollection");

            // An empty Uid means a configuration that has never been saved: it gets an identity
            // and an empty per-device map, and no dashboards are loaded from it.
            if (string.IsNullOrEmpty(_config.Uid))
            {
                _config.Uid = Guid.NewGuid().ToString("B").ToUpperInvariant();
                _config.ViewModelType = GetType().FullName;
                SettingsPerDevice = new Dictionary<string, RepositoryDeviceSettingsData>();
            }
            else
            {
                // AddValidRange decides which created view models are kept, so a saved dashboard
                // may be missing from the collection after loading.
                Dashboards.AddValidRange(_config.Dashboards.Select(
                d => _viewModelFactory.CreateViewModel(DeviceIdInfo, SourceCollection, d)));

                // ToDictionary throws if two saved device entries share a DeviceUId.
                SettingsPerDevice = _config.Devices.ToDictionary(k => k.DeviceUId, d => d);
            }

            _pcd = new PropertyChangedDistributor(this);
            // The handler is registered before any dashboard is selected, so the selections made
            // below already raise CurrentDashboardChanged and record the last used dashboard.
            _pcd.Add("CurrentDashboard", OnCurrentDashboardChanged);

            // The templates must exist before the empty check, because a new dashboard is built
            // from DefaultDashboardData.
            InitDashboardTemplates(defaultDashboards);

            //if nothing found from config:
            //create new dashboard and use it
            if (Dashboards.Count == 0)
            {
                // The repository is never left without a dashboard, so CurrentDashboard is not
                // null once construction finishes.
                AddNewDashboard(DefaultDashboardData);
            }

            InitCurrentDashboard();
        }

        public ObservableCollection<IDashboardViewModel> Dashboards { get; } = new ObservableCollection<IDashboardViewModel>();

        public IList<DashboardData> DashboardTemplates { get; } = new List<DashboardData>();

        public event EventHandler<NotifySelectedDashboardChangedEvent> CurrentDashboardChanged;

        public DashboardData DefaultDashboardData { get; private set; }

        public IDashboardViewModel CurrentDashboard
        {
            get
            {
                return _currentDashboard;
            }

            set
            {
                Set(ref _currentDashboard, value, "CurrentDashboard");
            }
        }

        public DeviceIdInfo DeviceIdInfo { get; }

        public ITreeSourceCollection SourceCollection { get; }

        public Dictionary<string, RepositoryDeviceSettingsData> SettingsPerDevice { get; }

        public void Dispose()
        {
            foreach (var dashboard in Dashboards)
            {
                dashboard.Dispose();
            }

            _currentDashboardPcd?.Dispose();
            _pcd.Dispose();
        }

        /// <summary>
        /// gets data needed to store the configuration of the dashboards and tiles
        /// </summary>
        /// <returns></returns>
        public DashboardConfiguration GetPersistentData()
        {
            //update property before saving
            _config.CurrentDashboard = CurrentDashboard?.DisplayName;
            // Each dashboard writes its own data, so renames and tile changes made through the
            // view models end up in what is saved.
            _config.Dashboards = Dashboards.Select(x => (DashboardData)x.GetPersistentData()).ToList();
            _config.Devices = SettingsPerDevice.Values.ToList();
            return _config;
        }

        /// <summary>
        ///  sets the current dashboard and disables defaultness on dashboards has this property
        /// </summary>
        /// <param name="isDefault">defaultness of current dashboard</param>
        public void SetCurrentDashboardDefault(bool isDefault)
        {
            // CurrentDashboard must be set here, otherwise this throws.
            CurrentDashboard.IsDefault = isDefault;

            if (isDefault)
            {
                //reset all default value
                Dashboards.Where(d => d != CurrentDashboard).Apply(d => d.IsDefault = false);
            }
        }

        /// <summary>
        /// converts a the current dashboards to a text format to support export
        /// </summary>
        /// <returns>dashboard configuration as a json string</returns>
        public string ExportCurrentDashboard()
        {
            // The cast runs before the null-conditional check, so a current dashboard that does
            // not implement IHavePersistentData throws instead of returning null.
            var persistentData = ((IHavePersistentData)CurrentDashboard)?.GetPersistentData();
            if (persistentData == null)
            {
                return null;
            }

            string content = JsonConvert.SerializeObject(
                persistentData,
                Formatting.Indented,
                new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });

            return content;
        }

        /// <summary>
        /// import a dashboard to the current device
        /// </summary>
        /// <param name="data">persistent data of a dashboards</param>
        /// <returns>true if it was a valid import operation</returns>
        public bool ImportDashboard(DashboardData data)
        {
            if (!IsImportValid(data))
            {
                return false;
            }

            AddNewDashboard(data);
            return true;
        }

        /// <summary>
        /// this is an option to offer user to use custom dashboard/edit it
        /// </summary>
        public void AddNewDashboard(DashboardData data = null)
        {
            var name = data?.Name ?? DefaultNewDashboardName;

            // Names are made unique by numbering. For example, with "Default dashboard" and
            // "Default dashboard (2)" present, the next name is "Default dashboard (3)". Adding
            // "Sales (4)" when it already exists gives "Sales (n+1)", where n is the highest
            // number already used after "Sales", or 0.
            if (Dashboards.Select(x => x.DisplayName).Contains(name))
            {
                name = GetNameWithoutNumberSuffix(name);

                int currentMaxnumber = Dashboards
                    .Select(x => Regex.Match(x.DisplayName, $"^{Regex.Escape(name)}\\s\\((\\d+)\\)$"))
                    .Where(n => n.Success)
                    .Select(r => int.Parse(r.Groups[1].Value))
                    .DefaultIfEmpty(0).Max();

                var matchWithoutSuffix = Regex.Match(name, "^(.*)\\s\\(\\d+\\)$");
                string nameWithoutSuffix = matchWithoutSuffix.Success ? matchWithoutSuffix.Groups[1].Value : name;
                name = $"{nameWithoutSuffix} ({currentMaxnumber + 1})";

                if (data != null)
                {
                    // The caller's data gets the new name too, which matters when importing and
                    // when re-adding DefaultDashboardData.
                    data.Name = name;
                }
            }

            // The data is cloned so the new dashboard never shares state with a template or with
            // the caller's object.
            var clonedData = (DashboardData)(data ?? DefaultDashboardData).Clone();
            // A new dashboard gets its own identity, not the one a template or an import was saved with.
            clonedData.UId = null;

            var dashboardVm = _viewModelFactory.CreateViewModel(DeviceIdInfo, SourceCollection, clonedData);

            Dashboards.Add(dashboardVm);

            // The name is set after the view model is created, so it replaces whatever name the
            // factory took from the cloned data.
            dashboardVm.DisplayName = name;

            // Setting CurrentDashboard already re-subscribes to DisplayName through
            // OnCurrentDashboardChanged. The subscription made right after replaces that one
            // without disposing it.
            CurrentDashboard = Dashboards.Last();
            _currentDashboardPcd = new PropertyChangedDistributor(CurrentDashboard);
            _currentDashboardPcd.Add("DisplayName", OnDisplayNameChanged);
        }

        public void DeleteDashboard(IDashboardViewModel dashboard)
        {
            // If the selected dashboard is removed, its neighbour is selected in this order: the
            // dashboard at the same index, then the last one, and if none are left a fresh default
            // is added.
            if (CurrentDashboard == dashboard)
            {
                int lastSelectedDashboardIndex = Dashboards.IndexOf(dashboard);
                Dashboards.Remove(dashboard);

                if (lastSelectedDashboardIndex < Dashboards.Count)
                {
                    CurrentDashboard = Dashboards[lastSelectedDashboardIndex];
                }
                else if (Dashboards.Count > 0)
                {
                    CurrentDashboard = Dashboards[Dashboards.Count - 1];
                }
                else
                {
                    AddNewDashboard(DefaultDashboardData);
                }
            }
            else
            {
                Dashboards.Remove(dashboard);
            }

            // The dashboard is disposed after it has been removed and after another one has been
            // selected.
            dashboard.Dispose();
        }

        /// <summary>
        /// A dashboard that names a device type must match this device's type. Otherwise it must
        /// match the vendor device id, and a null VendorDeviceId on the import throws.
        /// </summary>
        private bool IsImportValid(DashboardData data)
        {
            bool hasDeviceType = !string.IsNullOrEmpty(data.DeviceTypeId);
            if (hasDeviceType)
            {
                if (!data.DeviceTypeId.Equals(DeviceIdInfo.DeviceTypeId))
                {
                    return false;
                }
            }

            if (!hasDeviceType)
            {
                if (!data.VendorDeviceId.Equals(DeviceIdInfo.VendorDeviceId))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// processes the data to have dashboards as a template
        /// use cases
        /// - default dashboard settings should be first if exists
        /// - should be an empty dashboard template
        /// </summary>
        /// <param name="defaultDashboards">dashboard settings with info how to show certain content
        /// it depends on the product which ones are the defaults in which positions (needed to calculate layout)</param>
        private void InitDashboardTemplates(IEnumerable<DashboardData> defaultDashboards)
        {
            var emptyDashboardData = new DashboardData { Name = EmptyDashboardName };

            var orderedDefaultDashboards = defaultDashboards?.ToList();
            // Sorting by IsDefault in descending order puts a dashboard marked default first. If
            // none is marked, the empty dashboard is used as the default template.
            DefaultDashboardData = orderedDefaultDashboards?.OrderByDescending(d => d.IsDefault).FirstOrDefault();

            if (DefaultDashboardData == null)
            {
                DefaultDashboardData = new DashboardData
                {
                    Tiles = null,
                    Name = DefaultNewDashboardName
                };
            }
            else if (!DefaultDashboardData.IsDefault)
            {
                DefaultDashboardData = emptyDashboardData;
            }

            // The flag is cleared on the shared template so dashboards created from it never start
            // out as default.
            DefaultDashboardData.IsDefault = false;

            DashboardTemplates.Add(DefaultDashboardData);

            if (orderedDefaultDashboards != null)
            {
                // Resulting order: the default template first, then the other supplied dashboards,
                // then the empty template unless it is already the default.
                orderedDefaultDashboards.Where(x => x != DefaultDashboardData).Apply(d => DashboardTemplates.Add(d));
            }

            if (DefaultDashboardData != emptyDashboardData)
            {
                DashboardTemplates.Add(emptyDashboardData);
            }
        }
        private void OnCurrentDashboardChanged()
        {
            CurrentDashboardChanged?.Invoke(this, new NotifySelectedDashboardChangedEvent(CurrentDashboard));

            // Only the selected dashboard is watched for renames, so the previous subscription is
            // disposed.
            _currentDashboardPcd?.Dispose();

            if (CurrentDashboard == null)
            {
                _currentDashboardPcd = null;
            }
            else
            {
                _currentDashboardPcd = new PropertyChangedDistributor(CurrentDashboard);
                _currentDashboardPcd.Add("DisplayName", OnDisplayNameChanged);
            }

            UpdateLastUsedDashboardForDevice();
        }

        /// <summary>
        /// if a valid selected dashboard is selected save it to be persistent
        /// so when a device is opened the same dashboard is opened what was used the last time
        /// (per device)
        /// </summary>
        private void UpdateLastUsedDashboardForDevice()
        {
            // The per-device entry is only recorded for a dashboard that is in the collection.
            if (CurrentDashboard == null || !Dashboards.Contains(CurrentDashboard))
            {
                return;
            }

            if (!SettingsPerDevice.TryGetValue(DeviceIdInfo.DeviceUId, out var settings))
            {
                settings = new RepositoryDeviceSettingsData
                {
                    DeviceUId = DeviceIdInfo.DeviceUId,
                };

                SettingsPerDevice.Add(DeviceIdInfo.DeviceUId, settings);
            }

            // Dashboards are remembered by UId rather than by name, so renaming does not lose the
            // choice.
            settings.LastUsedDashboardUid = CurrentDashboard.UId;
        }

        /// <summary>
        /// A rename is reported as a selection change so listeners can refresh the displayed name.
        /// </summary>
        private void OnDisplayNameChanged()
        {
            CurrentDashboardChanged?.Invoke(this, new NotifySelectedDashboardChangedEvent(CurrentDashboard));
        }

        /// <summary>
        /// if a default dashboard exists use that
        /// if there is no default dashboard use the last used dashboard
        ///
        /// if no saved setting found use the first (valid) dashboard
        /// </summary>
        private void InitCurrentDashboard()
        {
            // Order of preference: a dashboard marked default, then the last used dashboard on
            // this device, then the first one.
            var defaultDashboard = Dashboards.FirstOrDefault(x => x.IsDefault);
            if (defaultDashboard != null)
            {
                CurrentDashboard = defaultDashboard;
                return;
            }

            if (SettingsPerDevice.TryGetValue(DeviceIdInfo.DeviceUId, out var settings) && settings.LastUsedDashboardUid != null)
            {
                defaultDashboard = Dashboards.FirstOrDefault(x => x.UId == settings.LastUsedDashboardUid);
                if (defaultDashboard != null)
                {
                    CurrentDashboard = defaultDashboard;
                    return;
                }
            }

            //current dashboard is not searched in config the first one is valid
            //this solve the current dashboard automatic selection
            CurrentDashboard = Dashboards.FirstOrDefault();
        }

        private static string GetNameWithoutNumberSuffix(string name)
        {
            // This strips a trailing " (n)". For example, "Sales (2)" becomes "Sales", while
            // "Sales(2)" is left unchanged because the space is required.
            var match = Regex.Match(name, @"^.*\s\((\d+)\)$");
            if (match.Success)
            {
                string suffix = " (" + match.Groups[1].Value + ")";
                int endIndex = name.Length - suffix.Length;
                name = name.Substring(0, endIndex);
            }

            return name;
        }
    }
}
