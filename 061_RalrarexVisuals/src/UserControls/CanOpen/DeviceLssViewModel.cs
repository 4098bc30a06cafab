/*
 * Gives a CANopen device's LSS (Layer Setting Services) panel, which changes the device's node ID
 * and/or baud rate. DeviceLssViewModel tracks the selected device and opens a dialog backed by
 * LssConfigDialogViewModel, seeded with the device's current node ID and baud rate. The dialog
 * validates input, lists what each change implies as ImplicationViewModel lines, and reports only
 * the values that differ from the current ones. Once the dialog closes successfully, the device is
 * configured in a background task shown as a notification. When only the node ID changes, the
 * device is then reset and reconnected under the new ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Lss;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public sealed class DeviceLssViewModel : GroupContentViewModelBase
    {
        private static readonly ILogger Logger = Common.Logging.Logger<DeviceLssViewModel>.Create();

        private readonly ICanOpenDeviceManager _canOpenDeviceManager;
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        private ICanOpenDevice _device;

        public DeviceLssViewModel(
            IWindowManager windowManager,
            ICanOpenDeviceManager canOpenDeviceManager,
            INotificationService notificationService,
            int sortingIndex)
        {
            _windowManager = windowManager;
            _canOpenDeviceManager = canOpenDeviceManager;
            _notificationService = notificationService;
            SortingIndex = sortingIndex;
        }

        public override string DisplayName => "Layer Setting Services";

        private int? CurrentNodeId => _device?.Configuration.NodeId;
        private BaudRate? CurrentBaudRate => _device?.Configuration.BaudRate;
        private ILssService LssService => _device?.LssService;
        private INmtService NmtService => _device?.NmtService;

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Any other item clears the device. That hides the panel, and ShowConfigDialog then
            // returns at once.
            if (item.ItemModel is ICanOpenDevice device && device.EmcyService != null)
            {
                _device = device;
            }
            else
            {
                _device = null;
            }

            // The panel is visible only when the chosen device exposes an LSS service.
            IsVisible = _device?.LssService != null;
        }

        public async Task ShowConfigDialog()
        {
            // The dialog needs both current values to seed itself, so without a device, node ID or
            // baud rate nothing is shown.
            if (_device == null || !CurrentNodeId.HasValue || !CurrentBaudRate.HasValue)
            {
                return;
            }

            // The cast assumes the configured node ID fits in a byte; the dialog only accepts IDs
            // from 1 to 127.
            var configDialogViewModel = new LssConfigDialogViewModel(
                (byte)CurrentNodeId.Value,
                CurrentBaudRate.Value,
                LssService);

            var dialogViewModel = new DialogViewModel(
                "Device configuration via LSS",
                configDialogViewModel,
                DialogSize.Variable,
                DefaultButtons.None);

            var success = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);

            // A result of false or null (dialog cancelled or closed) both stop here, so nothing is
            // sent to the device.
            if (success != true)
            {
                return;
            }

            // Start device configuration via LSS in background task
            var progress = new StringProgress();

            var taskOptions = new TaskOptions(
                "Configuring device",
                "Running LSS configuration...",
                progress);

            taskOptions.AddFaultedInfo(
                "Device configuration failed",
                "Error while configuring device via LSS.",
                notificationType: NotificationType.Error);

            taskOptions.AddCompletionInfo(
                "Device configuration complete",
                "The device has been successfully configured via LSS.");

            // Calling Configure starts the work straight away, and the notification service then
            // follows the same task. It shows the completion or fault info from taskOptions along
            // with the progress text.
            var configTask = Configure(
                configDialogViewModel.NodeIdToConfigure,
                configDialogViewModel.BaudRateToConfigure,
                progress);

            _notificationService.Notify(
                configTask,
                taskOptions,
                new DisplayOptions(DisplayDuration.Infinite));

            // The task is awaited here as well, so a failure is logged as a warning instead of
            // escaping from ShowConfigDialog.
            try
            {
                await configTask;
                progress.Report("Finished");
            }
            catch (Exception e)
            {
                Logger.Warning(e, "Error while doing LSS configuration");
            }
        }

        /// <summary>
        /// Either argument may be null, meaning that value stays unchanged. Example with a current
        /// node ID of 5: nodeId 10 and baudRate null configure 10, reset communication, wait 2.5 s
        /// and reconnect under ID 10. If baudRate is also set, the method returns right after
        /// ConfigureAsync with no reset.
        /// </summary>
        private async Task Configure(byte? nodeId, BaudRate? baudRate, StringProgress progress)
        {
            progress.Report("Configuring via LSS...");

            // Must finish before any reset, so the new node ID is already written to the device
            // when it restarts communication.
            await LssService.ConfigureAsync(nodeId, baudRate);

            // Reset if only node id is changed
            if (baudRate.HasValue && baudRate.Value != CurrentBaudRate)
            {
                return;
            }

            if (nodeId.HasValue && nodeId.Value != CurrentNodeId)
            {
                progress.Report("Resetting device...");
                NmtService.ResetCommunication();
                // The pause gives the device time to come back up after the reset, before the
                // manager reconnects to it under the new ID.
                await Task.Delay(TimeSpan.FromSeconds(2.5));

                progress.Report("Reconnecting device...");
                await _canOpenDeviceManager.ReconnectWithNewNodeId(_device, nodeId.Value);
            }
        }
    }

    /// <summary>
    /// Holds the dialog's state. The node ID is typed and validated through IDataErrorInfo, the
    /// baud rate is picked from a drop-down, and checkboxes decide which of the two gets changed.
    /// Each change refreshes the Apply button and the implication list.
    /// </summary>
    public class LssConfigDialogViewModel : Screen, IHaveOwnDialogButtons, IDataErrorInfo
    {
        private const string BulletPoint = "•";

        private readonly DialogButtonDefinition _applyButton;
        /// <summary>
        /// Maps a property name to its error message. A valid value stores null rather than
        /// removing the key.
        /// </summary>
        private readonly Dictionary<string, string> _errors = new();
        private readonly BaudRate _currentBaudRate;
        private readonly byte _currentNodeId;
        private readonly ILssService _lssService;

        private string _implicationTitle;
        private int _nodeId;
        private bool _nodeIdAlreadyExists;
        private bool _setBaudRate;
        private bool _setNodeId;

        /// <summary>
        /// Initializes a new instance of the <see cref="LssConfigDialogViewModel"/> class.
        /// </summary>
        /// <param name="currentNodeId">
        /// The node-id which the device currently has.
        /// </param>
        /// <param name="currentBaudRate">
        /// The baud-rate which the device currently has.
        /// </param>
        /// <param name="lssService">
        /// The interface to the device's LSS service.
        /// </param>
        public LssConfigDialogViewModel(byte currentNodeId, BaudRate currentBaudRate, ILssService lssService)
        {
            _currentNodeId = currentNodeId;
            _currentBaudRate = currentBaudRate;
            _lssService = lssService;

            // The field is set directly, not through NodeId, so no validation or existence check
            // runs at startup. The starting value equals the current ID, so NodeIdToConfigure
            // starts out null.
            _nodeId = currentNodeId;
            BaudRateViewModel = CreateBaudRateDropDownViewModel();
            _applyButton = new DialogButtonDefinition("Apply") { IsEnabled = true };

            var cancelButton = new DialogButtonDefinition("Cancel") { IsEnabled = false };
            // UpdateUiRelevantProperties below reads both BaudRateViewModel and _applyButton, so
            // both must exist before it is called.
            DialogButtonDefinitions = new List<DialogButtonDefinition> { _applyButton, cancelButton };

            UpdateUiRelevantProperties();
        }

        public List<DialogButtonDefinition> DialogButtonDefinitions { get; }

        public RangeObservableCollection<ImplicationViewModel> Implications { get; } = new();

        public int NodeId
        {
            get => _nodeId;
            set
            {
                // Set returns false when the value is unchanged, which skips the revalidation and
                // the device query.
                if (!Set(ref _nodeId, value))
                {
                    return;
                }

                ValidateNodeId();
                UpdateUiRelevantProperties();

                // Runs the existence query without awaiting it; NodeIdAlreadyExists is updated
                // whenever the query answers.
                Task.Run(CheckIfNodeIdAlreadyExists);
            }
        }

        public bool NodeIdAlreadyExists
        {
            get => _nodeIdAlreadyExists;
            set => Set(ref _nodeIdAlreadyExists, value);
        }

        public string ImplicationTitle
        {
            get => _implicationTitle;
            set => Set(ref _implicationTitle, value);
        }

        /// <summary>
        /// Null unless the checkbox is set, the value passed validation and it differs from the
        /// current ID. Example: with current ID 5, 5 gives null and 128 gives null (range error);
        /// 12 gives 12. The byte cast is safe because validation limits the value to 1–127.
        /// </summary>
        public byte? NodeIdToConfigure => SetNodeId && !HasError(nameof(NodeId)) && NodeId != _currentNodeId
            ? (byte)NodeId
            : null;

        public bool SetNodeId
        {
            get => _setNodeId;
            set
            {
                if (Set(ref _setNodeId, value))
                {
                    UpdateUiRelevantProperties();
                }
            }
        }

        /// <summary>
        /// The value currently selected in the drop-down, unboxed from the item's content.
        /// </summary>
        public BaudRate BaudRate => (BaudRate)BaudRateViewModel.CurrentItem.Content;

        /// <summary>
        /// Null when the checkbox is cleared or the selection equals the device's current baud
        /// rate.
        /// </summary>
        public BaudRate? BaudRateToConfigure => SetBaudRate && BaudRate != _currentBaudRate
            ? BaudRate
            : null;

        public bool SetBaudRate
        {
            get => _setBaudRate;
            set
            {
                if (Set(ref _setBaudRate, value))
                {
                    UpdateUiRelevantProperties();
                }
            }
        }

        /// <summary>
        /// IDataErrorInfo lookup used by the view. It returns null for a property with no error or
        /// with no entry at all.
        /// </summary>
        public string this[string columnName] => _errors.GetValueOrDefault(columnName);

        /// <summary>
        /// Joins every current error message with newlines and skips cleared (null) entries.
        /// </summary>
        public string Error => string.Join("\n", _errors.Values.Where(x => x != null));

        public DropDownViewModel BaudRateViewModel { get; }

        private bool NodeIdIsChanged => NodeIdToConfigure.HasValue && NodeIdToConfigure.Value != _currentNodeId;
        private bool BaudRateIsChanged => BaudRateToConfigure.HasValue && BaudRateToConfigure.Value != _currentBaudRate;

        private async Task CheckIfNodeIdAlreadyExists()
        {
            // Cleared first, so a stale warning disappears when the new ID is unchanged, invalid
            // or unchecked.
            NodeIdAlreadyExists = false;

            if (NodeIdToConfigure.HasValue)
            {
                // Asks the device's LSS service whether the entered ID is already taken.
                NodeIdAlreadyExists = await _lssService.CheckNodeIdExists((byte)NodeId);
            }
        }

        private DropDownViewModel CreateBaudRateDropDownViewModel()
        {
            var dropDownViewModel = new DropDownViewModel();

            // Adds one item per BaudRate enum value and preselects the device's current rate. If
            // no value matches, nothing is preselected.
            foreach (var baudRate in EnumUtils.GetEnumValues<BaudRate>())
            {
                var item = new DropDownItemViewModel(baudRate);
                dropDownViewModel.Items.Add(item);

                if (baudRate == _currentBaudRate)
                {
                    dropDownViewModel.CurrentItem = item;
                }
            }

            // A new selection may switch BaudRateToConfigure between null and a value, so the
            // button and the implications are refreshed.
            dropDownViewModel.ItemSelected += (_, _) => UpdateUiRelevantProperties();

            return dropDownViewModel;
        }

        private void ValidateNodeId()
        {
            const int min = 1;
            const int max = 127;

            // Valid node IDs are 1 to 127. Example: 0 stores "Value outside range [1, 127]" and
            // makes NodeIdToConfigure null, while 64 stores null.
            _errors[nameof(NodeId)] = _nodeId is >= min and <= max
                ? null
                : $"Value outside range [{min}, {max}]";
        }

        private void UpdateUiRelevantProperties()
        {
            // The drop-down can only be opened while the baud-rate checkbox is set.
            BaudRateViewModel.IsDropDownAllowed = SetBaudRate;

            UpdateImplications();
            // Apply is enabled only if at least one value actually differs from the device. A
            // baud-rate change relabels the button "Save", because that change only takes effect
            // after a reset or power cycle.
            _applyButton.IsEnabled = NodeIdIsChanged || BaudRateIsChanged;
            _applyButton.Text = BaudRateIsChanged ? "Save" : "Apply";
        }

        private void UpdateImplications()
        {
            var implications = new List<ImplicationViewModel>();

            // A baud-rate change takes precedence: when both values change, only the baud-rate
            // notes are shown.
            if (BaudRateToConfigure.HasValue)
            {
                ImplicationTitle = "Select Save";
                implications.Add(new ImplicationViewModel($"{BulletPoint} Baud rate is saved to non-volatile memory and applied only after a NMT reset or power cycle"));
                implications.Add(new ImplicationViewModel("Attention - Important for handling redundant devices with 2 CANopen Node IDs", highlightText: true));
                implications.Add(new ImplicationViewModel("The same baud rate must be configured for both Node IDs prior to execute NMT reset or power cycle."));
                implications.Add(new ImplicationViewModel("Otherwise the Node IDs with different baud rate on the same bus are no longer accessible."));
                implications.Add(new ImplicationViewModel(""));
                implications.Add(new ImplicationViewModel("• To apply a new configured baud rate, execute NMT Reset"));
                implications.Add(new ImplicationViewModel("(Network Management > Reset communication) or power cycle"));
                implications.Add(new ImplicationViewModel(""));
                implications.Add(new ImplicationViewModel("• In the next step, set CAN channel to the new device baud rate"));
            }
            else if (NodeIdToConfigure.HasValue)
            {
                ImplicationTitle = "Select Apply";
                implications.Add(new ImplicationViewModel($"{BulletPoint} New Node ID is saved to non-volatile memory"));
                implications.Add(new ImplicationViewModel($"{BulletPoint} The device will disconnect and reconnect (by NMT Reset) with the new Node ID"));
            }
            else // No changes
            {
                ImplicationTitle = "Please note";
                implications.Add(new ImplicationViewModel("No changes."));
            }

            // The list is built first and then swapped in as a whole, replacing the previous
            // notes.
            Implications.Clear();
            Implications.AddRange(implications);
        }

        private bool HasError(string propertyName)
        {
            return this[propertyName] != null;
        }
    }

    /// <summary>
    /// One line of the implication list. HighlightText marks lines the view shows with emphasis.
    /// </summary>
    public class ImplicationViewModel
    {
        public ImplicationViewModel(string text, bool highlightText = false)
        {
            Text = text;
            HighlightText = highlightText;
        }

        public string Text { get; }

        public bool HighlightText { get; }
    }
}
