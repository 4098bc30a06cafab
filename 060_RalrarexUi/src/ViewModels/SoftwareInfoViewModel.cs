using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Communication.Events;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Ui.Models;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using System.IO;
using System.Threading;

namespace Ralrarex.Ui.ViewModels
{
    /// <summary>
    /// View model for dialog that shows infos about software (name, version, description)
    /// </summary>
    public sealed class SoftwareInfoViewModel : Screen, IAboutDialogItem
    {
        private readonly IBackendResolver _backendResolver;
        private readonly IPathConfiguration _pathConfiguration;
        private readonly IProcessRunner _processRunner;
        private readonly ICoreServices _coreServices;
        private readonly ISoftwareInfo _softwareInfo;
        private readonly IUpdateService _updateService;
        private bool _debugLogging;
        /// <summary>
        /// Null until the first update check finishes; once it is set, later activations skip the
        /// check.
        /// </summary>
        private UpdateInfo _updateInfo;

        public SoftwareInfoViewModel(ISoftwareInfo softwareInfo, IUpdateService updateService,
            ICoreServices coreServices, IBackendResolver backendResolver, IPathConfiguration pathConfiguration, IProcessRunner processRunner)
        {
            _softwareInfo = softwareInfo;
            _updateService = updateService;
            _coreServices = coreServices;
            _backendResolver = backendResolver;
            _pathConfiguration = pathConfiguration;
            _processRunner = processRunner;
            DisplayName = "Software Info";
        }

        public string CompanyName => _softwareInfo.CompanyName;
        public string Name => _softwareInfo.Name;
        public string Description => _softwareInfo.Description;
        /// <summary>
        /// For example, product version 2.1.0 with feature configuration Standard gives Version
        /// 2.1.0 - Standard.
        /// </summary>
        public string Version => "Version " + _softwareInfo.ProductVersion + " - " +
                                 _softwareInfo.FeatureConfiguration;

        public bool ShowSearchingIndicator { get; private set; }
        public bool ShowUpdateAvailableIcon { get; private set; }
        public bool ShowUpToDateIcon { get; private set; }
        public string UpdateInfoText { get; set; }

        public string Backend => _backendResolver.GetBackendUri() ?? "";
        public string Copyright => _softwareInfo.Copyright;
        /// <summary>
        /// Hides the backend address whenever the URI contains -prod.; Backend itself turns a null
        /// URI into an empty string.
        /// </summary>
        public bool ShowBackendUrl => !_backendResolver.GetBackendUri().Contains("-prod.");

        /// <summary>
        /// Setting the value applies the debug log level at once through LogConfiguration.
        /// </summary>
        public bool DebugLogging
        {
            get => _debugLogging;
            set
            {
                _debugLogging = value;
                LogConfiguration.SetDebugLogLevel(_debugLogging);
                NotifyOfPropertyChange(() => DebugLogging);
            }
        }

        public int SortingIndex => 1;

        /// <summary>
        /// Does nothing when updates are disabled or a result is already cached. Otherwise it shows
        /// the searching state, waits one second, asks the update service, and switches to either
        /// the update-available icon or the up-to-date icon. Refresh is called because these
        /// properties raise no notifications of their own.
        /// </summary>
        public async Task Activate()
        {
            if (_coreServices.FeatureToggles.IsFeatureEnabled<SoftwareUpdateFeature>() == false)
            {
                return;
            }

            if (_updateInfo != null)
            {
                return;
            }

            UpdateInfoText = "Searching for updates ... ";
            ShowUpdateAvailableIcon = false;
            ShowUpToDateIcon = false;
            ShowSearchingIndicator = true;
            this.Refresh();

            await Task.Delay(1000);

            _updateInfo = await _updateService.CheckForUpdates();
            if (_updateInfo.UpdateAvailable)
            {
                ShowUpdateAvailableIcon = true;
                ShowUpToDateIcon = false;
                UpdateInfoText = $"A newer version [{_updateInfo.Version}] is available.";
            }
            else
            {
                ShowUpdateAvailableIcon = false;
                ShowUpToDateIcon = true;
                UpdateInfoText = "Your software is up to date.";
            }

            ShowSearchingIndicator = false;
            this.Refresh();
        }

        /// <summary>
        /// Acts only when the cached result reports an available update. The update runs only if
        /// the user answers yes (Result is true), and shutdown is then requested, as the dialog
        /// text announces.
        /// </summary>
        public async void InstallUpdate()
        {
            if (_updateInfo is {UpdateAvailable: true})
            {
                var dialog = new DialogViewModel("Software update",
                    $"Do you want to update your software to [{_updateInfo.Version}]?\nThe current instance will be closed.",
                    DialogSize.Variable, DefaultButtons.YesAndNo);
                await _coreServices.WindowManager.ShowDialogAsync(dialog);
                if (dialog.Result == true)
                {
                    await _updateService.RunUpdate(_updateInfo);
                    await _coreServices.EventAggregator.PublishOnCurrentThreadAsync(new RequestShutdownEvent());
                }
            }
        }

        /// <summary>
        /// Opens the log directory through the process runner when it exists; otherwise it shows an
        /// error dialog that names the missing path.
        /// </summary>
        public async void OpenLogFileFolder()
        {
            if (Directory.Exists(_pathConfiguration.LogPath))
            {
                _processRunner.RunProcess(_pathConfiguration.LogPath);
            }
            else
            {
                var dlg = new DialogViewModel("Error opening log folder",
                    $"The folder {_pathConfiguration.LogPath} does not exist.", DialogSize.Variable, DefaultButtons.Ok);
                await _coreServices.WindowManager.ShowDialogAsync(dlg);
            }
        }

        /// <summary>
        /// Every activation calls Activate, and its cache limits the actual update query to the
        /// first activation.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await Activate();
        }
    }
}
