/*
 * Edits one TPDO's communication settings (valid flag, CAN ID, transmission type, event timer) and
 * its item mappings, and writes them to a device through the PDO configuration service. Initialize
 * must run before any bound property is read, because it builds `_configuration` and loads
 * settings and then mappings. Each edited setting is compared with the last-read settings to drive
 * CanRevertSettings, and validation messages in `_errors` block CanApplySettings. Apply runs the
 * write on a background task with progress, success and warning notifications, and then re-reads
 * from the device. The service's ConfigurationChanged event reloads whichever part changed,
 * blocking until the reload ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Autofac;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using MoreLinq;
using Nito.AsyncEx;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public class TxPdoConfigurationViewModel : Screen, IDataErrorInfo, IDisposable
    {
        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<TxPdoConfigurationViewModel>.Create();

        /// <summary>
        /// Candidate mapping items, handed to every PdoMappingsViewModel this class creates.
        /// </summary>
        private readonly IEnumerable<PdoMappingItemViewModel> _allMappingItemViewModels;

        /// <summary>
        /// Compared with ConfigurationChanged's ChangedConfigItems to decide whether the mappings
        /// must be reloaded.
        /// </summary>
        private readonly TxPdoConfigItem _mappingsConfigItem;
        private readonly INotificationService _notificationService;
        private readonly IPdoConfigurationService _pdoConfigurationService;
        /// <summary>
        /// Compared with ConfigurationChanged's ChangedConfigItems to decide whether the settings
        /// must be reloaded.
        /// </summary>
        private readonly TxPdoConfigItem _settingsConfigItem;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// Validation messages keyed by property name; a null value means that property currently
        /// passes, and Error skips nulls.
        /// </summary>
        private readonly Dictionary<string, string> _errors = new();
        private ulong _canId;
        /// <summary>
        /// Created in Initialize; the writability properties and the settings comparison read it,
        /// so they need Initialize to have run.
        /// </summary>
        private TxPdoConfiguration _configuration;
        private ulong _eventTimer;
        private PdoMappingsViewModel _mappingsViewModel;
        private ulong _nthSyncValue;
        private bool _valid;

        public DropDownViewModel TransmissionTypeViewModel { get; } = new();

        public TxPdoConfigurationViewModel(TxPdo txPdo, IEnumerable<PdoMappingItemViewModel> allMappingItemViewModels,
                IPdoConfigurationService pdoConfigurationService, INotificationService notificationService, IWindowManager windowManager)
        {
            TxPdo = txPdo;
            _settingsConfigItem = txPdo.ToSettingsConfigItem();
            _mappingsConfigItem = txPdo.ToMappingsConfigItem();
            _allMappingItemViewModels = allMappingItemViewModels;
            _pdoConfigurationService = pdoConfigurationService;
            _notificationService = notificationService;
            _windowManager = windowManager;

            InitTransmissionTypeSelectionViewModel();
            // This subscription is removed again in Dispose.
            _pdoConfigurationService.ConfigurationChanged += PdoConfigurationService_ConfigurationChanged;
        }

        public override string DisplayName => EnumUtils.GetLongDescription(TxPdo);

        public TxPdo TxPdo { get; }

        public PdoMappingsViewModel MappingsViewModel
        {
            get => _mappingsViewModel;
            set => _ = Set(ref _mappingsViewModel, value);
        }

        /// <summary>
        /// The valid flag and the CAN ID both belong to the CANopen COB-ID entry, so both follow
        /// CobIdIsWritable.
        /// </summary>
        public bool ValidIsWritable => _configuration.Settings.CobIdIsWritable;

        public bool Valid
        {
            get => _valid;
            set
            {
                // Set returns false for an unchanged value, so nothing is re-evaluated or notified
                // then.
                if (!Set(ref _valid, value))
                {
                    return;
                }

                CanRevertSettings = CheckIfSettingsModified();
                UpdateSettingsBindings();
            }
        }

        public bool CanIdIsWritable => _configuration.Settings.CobIdIsWritable;

        public ulong CanId
        {
            get => _canId;
            set
            {
                if (!Set(ref _canId, value))
                {
                    return;
                }

                // An out-of-range value is kept; the message it puts in `_errors` disables
                // CanApplySettings until it is corrected.
                ValidateCanId();
                CanRevertSettings = CheckIfSettingsModified();
                UpdateSettingsBindings();
                UpdateIDataErrorInfo();
            }
        }

        public bool NthSyncValueIsWritable => _configuration.Settings.CobIdIsWritable &&
                                              _configuration.Settings.TransmissionTypeIsWritable;

        public ulong NthSyncValue
        {
            get => _nthSyncValue;
            set
            {
                if (!Set(ref _nthSyncValue, value))
                {
                    return;
                }

                ValidateNthSyncValue();
                CanRevertSettings = CheckIfSettingsModified();
                UpdateSettingsBindings();
            }
        }

        /// <summary>
        /// Casts the selected drop-down item, so a current item must exist;
        /// SetTransmissionTypeValuesFromConfig sets one during InitializeSettings.
        /// </summary>
        public bool ShowNthSynValueEdit => (SelectableTransmissionType)TransmissionTypeViewModel.CurrentItem.Content ==
                                           SelectableTransmissionType.SynchronousEveryNthSync;

        public bool EventTimerIsWritable => _configuration.Settings.CobIdIsWritable &&
                                            _configuration.Settings.EventTimerIsWritable;

        public ulong EventTimer
        {
            get => _eventTimer;
            set
            {
                if (!Set(ref _eventTimer, value))
                {
                    return;
                }

                CanRevertSettings = CheckIfSettingsModified();
                UpdateSettingsBindings();
            }
        }

        /// <summary>
        /// Needs a pending change and no validation message: for example, CanId 0x800 enables
        /// revert but disables apply because of "Maximum value is 0x7FF".
        /// </summary>
        public bool CanApplySettings => CanRevertSettings && string.IsNullOrEmpty(Error);

        public bool CanRevertSettings { get; private set; }

        /// <summary>
        /// Mappings use one flag for both apply and revert, taken from the mappings view model.
        /// </summary>
        public bool CanApplyMappings => MappingsViewModel?.AnyChanges ?? false;

        public bool CanRevertMappings => MappingsViewModel?.AnyChanges ?? false;

        /// <inheritdoc />
        public string this[string columnName] => _errors.TryGetValue(columnName, out var error) ? error : null;

        /// <inheritdoc />
        public string Error => string.Join("\n", _errors.Values.Where(x => x != null));

        public event EventHandler MappingsChanged;

        public void Dispose()
        {
            _pdoConfigurationService.ConfigurationChanged -= PdoConfigurationService_ConfigurationChanged;
            ((IDisposable)_pdoConfigurationService)?.Dispose();
            _mappingsViewModel?.Dispose();
        }

        public async Task ApplySettings()
        {
            // Works on a clone, so the last-read settings stay as the comparison baseline until
            // the re-read in finally.
            var settings = _configuration.Settings.Clone();
            settings.Valid = Valid;
            // Validation limits CanId to 0x7FF, which fits the ushort cast.
            settings.CanId = (ushort)CanId;
            settings.TransmissionType = GetTransmissionType();
            settings.EventTimer = EventTimer;

            // Confirmation is asked only when the valid flag or the CAN ID changed; declining
            // returns before any write and keeps the edits.
            if (IsCobIdModified())
            {
                if (await AskUserForConfirmation() == false)
                {
                    return;
                }
            }

            // The write runs on the thread pool; the task is also passed to the notification
            // service for its progress toast.
            var task = Task.Run(async () =>
            {
                await _pdoConfigurationService.WriteSettings(TxPdo, settings);
            });

            var txPdoString = TxPdo.GetDescription();
            var taskOptions = new TaskOptions($"Applying {txPdoString} settings...",
                $"The configured settings are being written to the device.");
            _notificationService.Notify(task, taskOptions, new DisplayOptions(false, DisplayDuration.For5Seconds));
            try
            {
                await task;
                _notificationService.NotifySuccess($"{txPdoString} settings applied.",
                    "The new settings have been written to the device successfully.",
                    new DisplayOptions(DisplayDuration.For30Seconds));
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Error while applying settings for {TxPdo}");
                _notificationService.NotifyWarning($"{txPdoString} settings not applied.",
                    $"Error writing settings: {ex.Message}", new DisplayOptions(DisplayDuration.For30Seconds));
            }
            finally
            {
                // Re-reading in every outcome shows the device's actual state and resets
                // CanRevertSettings.
                await InitializeSettings();
            }
        }

        public async Task RevertSettings()
        {
            await InitializeSettings();
        }

        public async Task ApplyMappings()
        {
            // Items are written in the order of MappedItemViewModels.
            var items = MappingsViewModel.MappedItemViewModels
                .Select(x => x.MappingItemViewModel.DataItem)
                .ToList();
            var task = Task.Run(async () =>
            {
                await _pdoConfigurationService.WriteMappings(_configuration.TxPdo, items);
            });

            var txPdoString = TxPdo.GetDescription();
            var taskOptions = new TaskOptions($"Applying {txPdoString} mappings...",
                $"The configured mappings are being written to the device.");
            _notificationService.Notify(task, taskOptions, new DisplayOptions(false, DisplayDuration.For5Seconds));
            try
            {
                await task;
                _notificationService.NotifySuccess($"{txPdoString} mappings applied.",
                    "The new mappings have been written to the device successfully.",
                    new DisplayOptions(DisplayDuration.For30Seconds));
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Error while applying mappings for {TxPdo}");
                _notificationService.NotifyWarning($"{txPdoString} mappings not applied.",
                    $"Error writing mappings: {ex.Message}", new DisplayOptions(DisplayDuration.For30Seconds));

                // After a failed write the settings are re-read too, before the mappings are
                // re-read in finally.
                await InitializeSettings();
            }
            finally
            {
                // Re-reading replaces MappingsViewModel, which discards unsaved mapping edits.
                await InitializeMappings();
            }
        }

        public void RevertMappings()
        {
            // Reverts only the local edits; nothing is read from the device.
            MappingsViewModel.RevertChanges();
        }

        public async Task Initialize()
        {
             // The mapping capacity and the static-mapping flag are queried once here; they are
             // not refreshed by the later reload methods.
             _configuration = new TxPdoConfiguration(TxPdo)
             {
                 NumberOfMappableItems = _pdoConfigurationService.GetNumberOfSupportedMappings(TxPdo),
                 IsStaticPdoMapping = _pdoConfigurationService.IsStaticPdoMapping(TxPdo)
             };

            await InitializeSettings();
            // Runs after the settings, so `_configuration` already holds them when the new
            // PdoMappingsViewModel receives it.
            await InitializeMappings();
        }

        public async Task InitializeSettings()
        {
            _configuration.Settings = await _pdoConfigurationService.ReadSettings(TxPdo);
            // Each setter below compares against the freshly read settings while later fields
            // still hold old values, which can set CanRevertSettings to true midway; it is reset
            // further down.
            Valid = _configuration.Settings.Valid;
            CanId = _configuration.Settings.CanId;
            // Also sets NthSyncValue, whose setter records or clears that field's validation
            // message.
            SetTransmissionTypeValuesFromConfig();
            EventTimer = _configuration.Settings.EventTimer;

            CanRevertSettings = false;

            UpdateSettingsBindings();
        }

        public async Task InitializeMappings()
        {
            _configuration.Mappings = await _pdoConfigurationService.ReadMappings(TxPdo);

            // The old view model is unsubscribed and disposed before it is replaced, so its events
            // no longer reach this instance.
            if (MappingsViewModel != null)
            {
                MappingsViewModel.MappingsChanged -= MappingsViewModel_MappingsChanged;
                MappingsViewModel.Dispose();
            }

            MappingsViewModel = new PdoMappingsViewModel(_configuration, _allMappingItemViewModels);
            MappingsViewModel.MappingsChanged += MappingsViewModel_MappingsChanged;
            NotifyOfMappingsCanPropertiesChanged();
        }

        /// <summary>
        /// Returns at the first edited field that differs from the last-read settings; CanId is
        /// compared after the same ushort cast used when writing.
        /// </summary>
        private bool CheckIfSettingsModified()
        {
            var oldSettings = _configuration.Settings;

            if (!oldSettings.Valid.Equals(Valid))
            {
                return true;
            }

            if (!oldSettings.CanId.Equals((ushort)CanId))
            {
                return true;
            }

            // Compares the resolved transmission type: the every-Nth-SYNC entry with NthSyncValue
            // 5 resolves to type 5.
            if (!oldSettings.TransmissionType.Equals(GetTransmissionType()))
            {
                return true;
            }

            if (!oldSettings.EventTimer.Equals(EventTimer))
            {
                return true;
            }

            return false;
        }

        private bool IsCobIdModified()
        {
            var oldSettings = _configuration.Settings;
            if (!oldSettings.Valid.Equals(Valid) || !oldSettings.CanId.Equals((ushort)CanId))
            {
                return true;
            }

            return false;
        }

        private async Task<bool> AskUserForConfirmation()
        {
            var viewModel = new DialogViewModel(
                "This action permanently affects the \"CAN ID\".",
                $"Overwriting and saving the CAN ID for TPDOx will retain it even in the event of later changes to the Node-ID.\n\nAre you sure you want to proceed?",
                DialogSize.Small,
                DefaultButtons.YesAndNo);
            var result = await _windowManager.ShowDialogAsync(viewModel);
            return result == true;
        }

        private void PdoConfigurationService_ConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            if (e.ChangedConfigItems.Contains(_settingsConfigItem))
            {
                // AsyncContext.Run blocks the raising thread until the reload completes.
                AsyncContext.Run(InitializeSettings);
            }

            if (e.ChangedConfigItems.Contains(_mappingsConfigItem))
            {
                AsyncContext.Run(InitializeMappings);
            }
        }

        private void SetTransmissionTypeValuesFromConfig()
        {
            // Device values 2..240 all map to the single every-Nth-SYNC entry; any other value
            // must equal an entry's numeric value, or First throws.
            var transmissionTypeValue = (int)_configuration.Settings.TransmissionType;
            var isNthSync = IsNthSync(transmissionTypeValue);
            TransmissionTypeViewModel.CurrentItem = isNthSync
                ? TransmissionTypeViewModel.Items.First(x => (SelectableTransmissionType)x.Content == SelectableTransmissionType.SynchronousEveryNthSync)
                : TransmissionTypeViewModel.Items.First(x => (int)x.Content == transmissionTypeValue);
            // A value of 10 selects the Nth-SYNC entry with NthSyncValue 10; any other value
            // leaves the editor at 2, the lowest valid count.
            NthSyncValue = (ulong)(isNthSync ? transmissionTypeValue : 2);
            TransmissionTypeViewModel.IsDropDownAllowed = _configuration.Settings.CobIdIsWritable &&
                                                          _configuration.Settings.TransmissionTypeIsWritable;
        }

        private bool IsNthSync(int transmissionTypeValue) => transmissionTypeValue is >= 2 and <= 240;

        private PdoTransmissionType GetTransmissionType()
        {
            // The reverse of SetTransmissionTypeValuesFromConfig: the Nth-SYNC entry yields
            // NthSyncValue, and any other entry is converted by its numeric value.
            var selectedType = (SelectableTransmissionType)TransmissionTypeViewModel.CurrentItem.Content;
            return selectedType == SelectableTransmissionType.SynchronousEveryNthSync
                ? (PdoTransmissionType)NthSyncValue
                : (PdoTransmissionType)selectedType;
        }

        private void UpdateIDataErrorInfo() =>
            NotifyOfPropertyChange(nameof(UpdateIDataErrorInfo));

        private void ValidateCanId()
        {
            // CAN IDs are 11-bit, so 0 to 0x7FF (2047) passes.
            _errors[nameof(CanId)] = CanId > 0x7FF ? "Maximum value is 0x7FF" : null;
        }

        private void ValidateNthSyncValue()
        {
            // For example, 1 gives the minimum message, 241 the maximum message, and 2 through 240
            // clear the entry.
            _errors[nameof(NthSyncValue)] =
                NthSyncValue < 2 ? "Minimum value is 2" :
                NthSyncValue > 240 ? "Maximum value is 240" : null;
        }

        private void InitTransmissionTypeSelectionViewModel()
        {
            // Adds one drop-down entry per enum member, in the ascending value order returned by
            // Enum.GetValues.
            Enum.GetValues(typeof(SelectableTransmissionType)).OfType<SelectableTransmissionType>().ForEach(x =>
            {
                TransmissionTypeViewModel.Items.Add(new DropDownItemViewModel(x));
            });
            TransmissionTypeViewModel.ItemSelected += TransmissionTypeViewModelOnItemSelected;
        }

        /// <summary>
        /// A new selection only re-evaluates the modified state; NthSyncValue keeps its value
        /// across selections.
        /// </summary>
        private void TransmissionTypeViewModelOnItemSelected(object sender, DropDownItemViewModel e)
        {
            CanRevertSettings = CheckIfSettingsModified();
            UpdateSettingsBindings();
        }

        /// <summary>
        /// Refreshes the mapping can-flags first and then re-raises as this view model's own
        /// MappingsChanged.
        /// </summary>
        private void MappingsViewModel_MappingsChanged(object sender, EventArgs e)
        {
            NotifyOfMappingsCanPropertiesChanged();
            MappingsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// These properties are computed getters, so bindings learn of changes only through these
        /// explicit notifications.
        /// </summary>
        private void UpdateSettingsBindings()
        {
            NotifyOfPropertyChange(nameof(ValidIsWritable));
            NotifyOfPropertyChange(nameof(CanIdIsWritable));
            NotifyOfPropertyChange(nameof(NthSyncValueIsWritable));
            NotifyOfPropertyChange(nameof(EventTimerIsWritable));
            NotifyOfPropertyChange(nameof(ShowNthSynValueEdit));
            NotifyOfPropertyChange(nameof(CanApplySettings));
            NotifyOfPropertyChange(nameof(CanRevertSettings));
        }

        private void NotifyOfMappingsCanPropertiesChanged()
        {
            NotifyOfPropertyChange(nameof(CanApplyMappings));
            NotifyOfPropertyChange(nameof(CanRevertMappings));
        }
    }
}
