/*
 * Keeps one dashboard repository per sensor. It builds a repository on first request and saves it
 * back to the configuration service when it is replaced, when its sensor is disposed or when the
 * manager is disposed. GetRepositoryFor is the entry point: it returns a cached or newly created
 * repository and makes it current, and the manager re-raises that repository's
 * CurrentDashboardChanged as its own event. The cache and the current sensor/repository pair are
 * shared state guarded by one lock. Before a repository is created, any cached one for the same
 * vendor and device id is saved and disposed, so at most one such repository stays cached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Events;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout
{
    public class DashboardManager : IDashboardManager, IDisposable
    {
        /// <summary>
        /// Raised with the manager as sender; only the repository made current by the last
        /// GetRepositoryFor call feeds it.
        /// </summary>
        public event EventHandler<NotifySelectedDashboardChangedEvent> CurrentDashboardChanged;
        private readonly IConfigurationService _configurationService;
        private readonly IDashboardRepositoryFactory _dashboardRepositoryFactory;
        private readonly IDefaultDashboardProvider _defaultDashboardProvider;
        private readonly ITreeSourceCollectionFactory _treeSourceCollectionFactory;
        private IDashboardRepository _currentRepository;
        private ISensor _currentSensor;
        /// <summary>
        /// An entry is added in CreateRepository together with a SensorDisposingEvent subscription,
        /// and wherever an entry leaves the cache that subscription is removed with it.
        /// </summary>
        private readonly Dictionary<ISensor, IDashboardRepository> _repositoryCache = new Dictionary<ISensor, IDashboardRepository>();
        /// <summary>
        /// Guards the cache and the current sensor/repository pair; Save itself takes no lock.
        /// </summary>
        private readonly object _repositoryCacheLock = new object();

        public DashboardManager(
            ITreeSourceCollectionFactory treeSourceCollectionFactory,
            ICoreServices coreServices,
            IDashboardRepositoryFactory dashboardRepositoryFactory,
            IDefaultDashboardProvider defaultDashboardProvider)
        {
            // Only this factory is null-checked; the configuration service is read from
            // coreServices below, so a null coreServices throws NullReferenceException there.
            _treeSourceCollectionFactory = treeSourceCollectionFactory ??
                                           throw new ArgumentNullException(nameof(treeSourceCollectionFactory));
            _dashboardRepositoryFactory = dashboardRepositoryFactory;
            _defaultDashboardProvider = defaultDashboardProvider;
            _configurationService = coreServices.Configuration;
        }

        /// <summary>
        /// Returns null for a null sensor and the current repository for the current sensor. On a
        /// cache hit it makes the cached repository current; otherwise it creates, caches and makes
        /// current a new one.
        /// </summary>
        public IDashboardRepository GetRepositoryFor(ISensor sensor)
        {
            lock (_repositoryCacheLock)
            {
                if (sensor == null)
                    return null;

                // ISensor is an interface, so this is reference equality; another sensor instance
                // for the same device falls through to the checks below.
                if (_currentSensor == sensor)
                    return _currentRepository;

                // Is there a cached repository for the current sensor?
                if (_repositoryCache.TryGetValue(sensor, out var repository))
                {
                    SetCurrentRepository(sensor, repository);
                    return _currentRepository;
                }

                var deviceIdInfo = new DeviceIdInfo(sensor);
                // Runs before CreateRepository so the old repository for this device is saved
                // before the new one loads its configuration for the same vendor and device.
                SaveAndDisposeSameDeviceRepositories(deviceIdInfo);

                var dashboardRepository = CreateRepository(sensor, deviceIdInfo);

                SetCurrentRepository(sensor, dashboardRepository);

                return _currentRepository;
            }
        }

        /// <summary>
        /// Stores the repository's persistent data under the key built from its own DeviceIdInfo;
        /// every eviction path calls this before Dispose.
        /// </summary>
        public void Save(IDashboardRepository repository)
        {
            _configurationService.SetConfig(repository.GetPersistentData(), BuildConfigurationKey(repository.DeviceIdInfo));
        }

        public void Dispose()
        {
            SaveAndDisposeRepositories();
        }

        /// <summary>
        /// Loads stored configuration, fetches default dashboards by the same key and a tree source
        /// collection for the sensor, then caches the result and subscribes to the sensor's
        /// disposal so the entry is later saved and dropped.
        /// </summary>
        private IDashboardRepository CreateRepository(ISensor sensor, DeviceIdInfo deviceIdInfo)
        {
            var config = LoadConfiguration(deviceIdInfo);

            var defaultDashboards = _defaultDashboardProvider.GetDefaultDashboards(BuildConfigurationKey(deviceIdInfo));

            var treeSourceCollection = _treeSourceCollectionFactory.CreateTreeSourceCollection(sensor);

            var dashboardRepository = _dashboardRepositoryFactory.CreateRepository(deviceIdInfo, treeSourceCollection, config,
                defaultDashboards);

            _repositoryCache[sensor] = dashboardRepository;
            sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;

            return dashboardRepository;
        }

        /// <summary>
        /// Moves the forwarding subscription from the old current repository to the new one;
        /// passing nulls clears the pair.
        /// </summary>
        private void SetCurrentRepository(ISensor sensor, IDashboardRepository repository)
        {
            if (_currentRepository != null)
            {
                _currentRepository.CurrentDashboardChanged -= CurrentRepository_OnCurrentDashboardChanged;
            }

            _currentRepository = repository;
            _currentSensor = sensor;

            if (_currentRepository != null)
            {
                _currentRepository.CurrentDashboardChanged += CurrentRepository_OnCurrentDashboardChanged;
            }
        }

        private void CurrentRepository_OnCurrentDashboardChanged(object sender, NotifySelectedDashboardChangedEvent e)
        {
            CurrentDashboardChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Unsubscribes before taking the lock. A sensor with no cached entry ends here; otherwise
        /// the current pair is cleared if it belonged to this sensor, and the repository is saved,
        /// disposed and removed.
        /// </summary>
        private void Sensor_SensorDisposingEvent(object sender, EventArgs e)
        {
            if ((sender is ISensor sensor) == false)
                return;

            sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;

            lock (_repositoryCacheLock)
            {
                if (_repositoryCache.TryGetValue(sensor, out var repository) == false)
                {
                    return;
                }

                if (_currentRepository == repository)
                {
                    // Clear the current dashboard as its repository is being disposed.
                    SetCurrentRepository(null, null);
                }

                Save(repository);
                repository.Dispose();
                _repositoryCache.Remove(sensor);
            }
        }

        /// <summary>
        /// Called under the lock from GetRepositoryFor and matches on VendorId and DeviceId only.
        /// More than one match throws DataException; a single match is saved, disposed, removed and
        /// unsubscribed, and GetRepositoryFor then replaces it as current.
        /// </summary>
        private void SaveAndDisposeSameDeviceRepositories(DeviceIdInfo deviceIdInfo)
        {
            var otherRepositories = _repositoryCache.Where(kvp =>
                kvp.Value.DeviceIdInfo.VendorId == deviceIdInfo.VendorId &&
                kvp.Value.DeviceIdInfo.DeviceId == deviceIdInfo.DeviceId).ToArray();

            if (otherRepositories.Length > 1)
            {
                throw new DataException(
                    $"More than one cached dashboard repository for device type {deviceIdInfo.VendorId}-{deviceIdInfo.DeviceId}. This is not allowed as it could lead to data loss.");
            }

            if (otherRepositories.Length == 1)
            {
                var (sensor, repository) = otherRepositories[0];

                Save(repository);
                repository.Dispose();
                _repositoryCache.Remove(sensor);

                sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
            }
        }

        /// <summary>
        /// Dispose path: saves and disposes every cached repository, drops all disposal
        /// subscriptions, then empties the cache and clears the current pair.
        /// </summary>
        private void SaveAndDisposeRepositories()
        {
            lock (_repositoryCacheLock)
            {
                foreach (var (sensor, repository) in _repositoryCache.ToTuples())
                {
                    if (sensor != null)
                    {
                        sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
                    }
                    if (repository != null)
                    {
                        Save(repository);
                        repository.Dispose();
                    }
                }

                _repositoryCache.Clear();
                SetCurrentRepository(null, null);
            }
        }

        private DashboardConfiguration LoadConfiguration(DeviceIdInfo deviceIdInfo)
        {
            // Runs first so a configuration stored under the obsolete key is found under the
            // current key by the GetConfig call below.
            RenameObsoleteConfigIfNecessary(deviceIdInfo);

            return _configurationService.GetConfig<DashboardConfiguration>(BuildConfigurationKey(deviceIdInfo));
        }

        /// <summary>
        /// Moves a configuration from the VendorId_DeviceId key to the DeviceType_VendorId_DeviceId
        /// key; if no entry exists or it reads as null, nothing changes.
        /// </summary>
        private void RenameObsoleteConfigIfNecessary(DeviceIdInfo deviceIdInfo)
        {
            var obsoleteKey = BuildObsoleteConfigurationKey(deviceIdInfo);

            if (!_configurationService.HasConfig<DashboardConfiguration>(obsoleteKey))
            {
                // Config does not exist, nothing to rename...
                return;
            }

            var config = _configurationService.GetConfig<DashboardConfiguration>(obsoleteKey);

            if (config is null)
            {
                return;
            }

            // Delete obsolete config...
            _configurationService.RemoveConfig(config);

            // ...and add it again with the new key.
            _configurationService.SetConfig(config, BuildConfigurationKey(deviceIdInfo));
        }

        /// <summary>
        /// Used for loading, saving and default dashboards: DeviceType T, VendorId 5 and DeviceId 7
        /// give "T_5_7", while the obsolete key below gives "5_7".
        /// </summary>
        private static string BuildConfigurationKey(DeviceIdInfo deviceIdInfo)
        {
            return $"{deviceIdInfo.DeviceType}_{deviceIdInfo.VendorId}_{deviceIdInfo.DeviceId}";
        }

        private static string BuildObsoleteConfigurationKey(DeviceIdInfo deviceIdInfo)
        {
            return $"{deviceIdInfo.VendorId}_{deviceIdInfo.DeviceId}";
        }
    }
}
