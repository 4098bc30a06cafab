/*
 * Builds the view model for a CAN safety setup page with an SRDO trace, plus a converter that
 * colours SRDO states. The constructor reads the configuration's parameters and runs Initialize.
 * Activate and Deactivate subscribe and unsubscribe device-parameter events and the trace.
 * Toggling IsSrdoActiveChecked writes the information direction flag to the device. Device-side
 * changes to that flag flow back through InformationDirectionParameter_ValueChanged, with
 * _activationStateChanged suppressing the echo of the view model's own write.
 * ValidateConfiguration writes the valid flags with retries and then starts the node when
 * validation succeeds.
 */
using System.Windows.Media;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using System;
using System.Threading.Tasks;
using Ralrarex.Common.J1939;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety
{
    /// <summary>
    /// Maps an SrdoState to one of three shared brushes; any other input falls back to DeepPink.
    /// </summary>
    public class SrdoTraceStateToBrushConverter : Visuals.Converters.ValueConverterBase
    {
        public static Brush Inactive { get; } = Brushes.DarkGray;
        public static Brush Active { get; } = Brushes.Green;
        public static Brush Error { get; } = Brushes.Red;

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-SrdoState values, including null, skip the switch and fall through to the
            // fallback brush.
            if (value is SrdoState srdoState)
            {
                switch (srdoState)
                {
                    case SrdoState.Inactive: return Inactive;
                    case SrdoState.Active: return Active;
                    case SrdoState.Error: return Error;
                    default:
                        break;
                }
            }

            // Reached for non-enum input or for an enum value outside the three handled cases.
            return Brushes.DeepPink;
        }
    }

    public class SafetySetupWithTraceViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable
    {
        /// <summary>
        /// Maximum number of write-then-read attempts made by TryUpdateValidationChanges.
        /// </summary>
        private const ushort RetryUpdateCount = 3;

        /// <summary>
        /// Value written to, and expected back from, both the configuration-valid and
        /// application-valid parameters.
        /// </summary>
        private const long ConfigurationValidFlag = 165;
        /// <summary>
        /// Information direction value meaning SRDOs are on; CheckSignaturesAvailable also compares
        /// signature values against SrdoInactiveFlag, so it doubles as the zero check there.
        /// </summary>
        private const long SrdoActiveFlag = 1;
        private const long SrdoInactiveFlag = 0;

        private readonly ISafetyApplicationValidParameter _applicationValidParameter;
        private readonly ISafetyConfigurationValidParameter _configurationValidParameter;
        private readonly ICrcToolInfo _crcToolInfo;
        private readonly IDeviceModel _deviceModel;
        private readonly ILongParameter _informationDirectionParameter;
        private readonly IWindowManager _windowManager;
        private AccelerationConfigurationSignatureParameter _accelerationConfigurationSignatureParameter;
        /// <summary>
        /// Set by the IsSrdoActiveChecked setter when a UI change will write to the device, and
        /// cleared on the next information direction ValueChanged.
        /// </summary>
        private bool _activationStateChanged;
        private string _activationTitle;
        /// <summary>
        /// Set to true only by a successful CheckSignaturesAvailable; ValidateConfiguration uses it
        /// to decide whether to re-enable the button.
        /// </summary>
        private bool _allSignaturesAvailable;
        /// <summary>
        /// Stays null until AssignDevice; every NMT call uses ?. so it is skipped before a device
        /// is assigned.
        /// </summary>
        private ICanOpenDevice? _canOpenDevice;
        private CanOpenSrdoTraceViewModel _canOpenSrdoTraceViewModel;
        /// <summary>
        /// False until Activate finishes; while it is false, UpdateSrdoState is told not to force
        /// the node into pre-operational.
        /// </summary>
        private bool _initialized;
        private bool _isActive;
        private bool _isButtonValidateConfigurationEnabled;
        private bool _isSrdoActiveChecked;
        private PositionConfigurationSignatureParameter _positionConfigurationSignatureParameter;
        private SafetyConfigurationModuleViewModel _safetyConfigurationViewModel;
        private SpeedConfigurationSignatureParameter _speedConfigurationSignatureParameter;
        private Srdo1InformationDirectionParameter _srdo1InformationParameter;
        private Srdo1SignatureParameter _srdo1SignatureParameter;
        private Srdo2InformationDirectionParameter _srdo2InformationParameter;
        private Srdo2SignatureParameter _srdo2SignatureParameter;
        private Srdo3InformationDirectionParameter _srdo3InformationParameter;
        private Srdo3SignatureParameter _srdo3SignatureParameter;

        /// <summary>
        /// Initialize reads _informationDirectionParameter and _configurationValidParameter, so it
        /// must run after the null checks that assign them.
        /// </summary>
        public SafetySetupWithTraceViewModel(IWindowManager windowManager, SafetyModuleConfiguration safetyModuleConfiguration, IClipboard clipboard,
            ICrcToolInfo crcToolInfo, IDeviceModel deviceModel)
        {
            _windowManager = windowManager;
            _crcToolInfo = crcToolInfo;
            _deviceModel = deviceModel;

            ActivationTitle = safetyModuleConfiguration.ConfigurationText + " ";
            // OnParameterChanged is handed to the child so that edits there recompute whether the
            // validate button is enabled.
            SafetyConfigurationViewModel = new SafetyConfigurationModuleViewModel(windowManager, safetyModuleConfiguration, OnParameterChanged, clipboard);

            _informationDirectionParameter = safetyModuleConfiguration.InformationDirectionParameter ??
                                             throw new ArgumentNullException(nameof(safetyModuleConfiguration.InformationDirectionParameter));
            _configurationValidParameter = safetyModuleConfiguration.ConfigurationValidParameter ??
                                           throw new ArgumentNullException(nameof(safetyModuleConfiguration.ConfigurationValidParameter));
            _applicationValidParameter = safetyModuleConfiguration.ApplicationValidParameter;
            Initialize();
        }

        public SafetyConfigurationModuleViewModel SafetyConfigurationViewModel
        {
            get => _safetyConfigurationViewModel;
            set => Set(ref _safetyConfigurationViewModel, value);
        }

        public CanOpenSrdoTraceViewModel CanOpenSrdoTraceViewModel
        {
            get => _canOpenSrdoTraceViewModel;
            set => Set(ref _canOpenSrdoTraceViewModel, value);
        }

        public bool IsSrdoActiveChecked
        {
            get => _isSrdoActiveChecked;
            // The setter always calls UpdateSrdoState, even when the value is unchanged;
            // UpdateSrdoState then skips the device write because the flag already matches.
            set
            {
                // Marks the change as coming from the UI, when a write will occur, so the ValueChanged
                // echo from writing the information direction parameter does not re-enter UpdateSrdoState.
                _activationStateChanged = IsSdroActive() != value;
                Set(ref _isSrdoActiveChecked, value);
                // During construction _initialized is false, so the initial assignment in
                // Initialize does not change the NMT state.
                UpdateSrdoState(_isSrdoActiveChecked, _initialized);
            }
        }

        public string ActivationTitle
        {
            get => _activationTitle;
            set => Set(ref _activationTitle, value);
        }

        public bool IsButtonValidateConfigurationEnabled
        {
            get => _isButtonValidateConfigurationEnabled;
            set => Set(ref _isButtonValidateConfigurationEnabled, value);
        }

        /// <summary>
        /// CanStartCrcTool and ShowOpenCrcToolWebPageLink are exact opposites, so the view shows
        /// either the start button or the web page link.
        /// </summary>
        public bool CanStartCrcTool => _crcToolInfo.IsInstalled;
        public bool ShowOpenCrcToolWebPageLink => !_crcToolInfo.IsInstalled;

        /// <summary>
        /// DetachEvents covers only the signature and information parameters; the information
        /// direction handler is removed in Deactivate.
        /// </summary>
        public void Dispose()
        {
            _safetyConfigurationViewModel?.Dispose();
            DetachEvents();
        }

        public void StartCrcTool()
        {
            _crcToolInfo.StartCrcTool();
        }

        public void OpenCrcToolWebPage()
        {
            _crcToolInfo.OpenCrcToolWebPage();
            // After the page is opened, polling begins so the start button appears once the tool
            // gets installed.
            StartCrcToolAvailabilityUpdateTask();
        }

        /// <summary>
        /// Throws on null; wires the SRDO service into the trace and the NMT service into the
        /// configuration child.
        /// </summary>
        public void AssignDevice(ICanOpenDevice canOpenDevice)
        {
            _canOpenDevice = canOpenDevice ?? throw new ArgumentNullException(nameof(canOpenDevice));
            CanOpenSrdoTraceViewModel.AssignService(_canOpenDevice.SrdoService);
            _safetyConfigurationViewModel.AssignService(canOpenDevice.NmtService);
        }

        /// <summary>
        /// The information direction handler is attached first so device changes are mirrored while
        /// the page is shown; _initialized is set last, so only later UI toggles put the node into
        /// pre-operational.
        /// </summary>
        public void Activate()
        {
            _informationDirectionParameter.ValueChanged += InformationDirectionParameter_ValueChanged;

            _isActive = true;

            AttachEvents();
            CanOpenSrdoTraceViewModel.Activate();
            // Refreshes both signature indicators from the current valid flags before the button
            // state is computed.
            UpdateSignatureState();
            IsButtonValidateConfigurationEnabled = CheckSignaturesAvailable();
            NotifyOfPropertyChange(nameof(CanStartCrcTool));
            NotifyOfPropertyChange(nameof(ShowOpenCrcToolWebPageLink));
            _initialized = true;
        }

        public void Deactivate()
        {
            _informationDirectionParameter.ValueChanged -= InformationDirectionParameter_ValueChanged;

            _initialized = false;
            _isActive = false;

            DetachEvents();
            CanOpenSrdoTraceViewModel.Deactivate();
        }

        /// <summary>
        /// Optionally moves the node to pre-operational, updates the child's configuration state,
        /// writes the flag only when the device value differs, then syncs the checkbox field
        /// without running its setter again.
        /// </summary>
        public void UpdateSrdoState(bool enabled, bool checkPreOpState)
        {
            if (checkPreOpState)
            {
                // With no device assigned, the left side is null, which is not PreOperational, so
                // the branch is taken but the ?. call below does nothing.
                if (_canOpenDevice?.NmtService.NmtState != NmtState.PreOperational)
                {
                    _canOpenDevice?.NmtService.EnterPreOperational();
                }
            }

            _safetyConfigurationViewModel.ChangeConfigurationState(enabled);

            if (IsSdroActive() != enabled)
            {
                // ForceUpdate follows the assignment so the new value is written at once, not left
                // pending.
                _informationDirectionParameter.ValueObject = enabled ? SrdoActiveFlag : SrdoInactiveFlag;
                ((IDeviceParameter)_informationDirectionParameter).ForceUpdate();

                _safetyConfigurationViewModel.UpdateSrdoState();
            }

            // Assigns the backing field directly to avoid re-entering the setter, which would call
            // UpdateSrdoState again.
            if (_isSrdoActiveChecked != enabled)
            {
                _isSrdoActiveChecked = enabled;
                NotifyOfPropertyChange(nameof(IsSrdoActiveChecked));
            }
        }

        /// <summary>
        /// On success the node is started and a success dialog is shown; on failure a check dialog
        /// is shown, and the result is returned after the dialog task completes.
        /// </summary>
        public async Task<bool> ValidateConfiguration()
        {
            var isConfigurationValid = false;

            if (TryUpdateValidationChanges(RetryUpdateCount))
            {
                isConfigurationValid = true;
                SetOperationalModeIfNecessary();
                await ShowConfigurationAppliedSuccessfullyDialog();
            }
            else
            {
                await ShowPleaseCheckValidationDialog();
            }

            // The button stays enabled only when signatures were found available and validation
            // failed; for example, a successful validation always disables it.
            IsButtonValidateConfigurationEnabled = _allSignaturesAvailable && isConfigurationValid == false;
            return isConfigurationValid;
        }

        public Task ShowPleaseCheckValidationDialog()
        {
            var dialog =
                new DialogViewModel("Configuration not valid", "Please check the signatures and parameter values.",
                    DialogSize.Small, DefaultButtons.Ok) { IsWidthResizeable = true, IsHeightResizeable = true };
            return _windowManager.ShowDialogAsync(dialog);
        }

        public Task ShowConfigurationAppliedSuccessfullyDialog()
        {
            var dialog =
                new DialogViewModel("Configuration valid", "Configuration successfully applied.",
                    DialogSize.Small, DefaultButtons.Ok) { IsWidthResizeable = true, IsHeightResizeable = true };
            return _windowManager.ShowDialogAsync(dialog);
        }

        /// <summary>
        /// A device-side change updates the UI and device state; when the change is the echo of a
        /// UI toggle, only the flag is cleared.
        /// </summary>
        private void InformationDirectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (_activationStateChanged == false)
            {
                UpdateSrdoState(_informationDirectionParameter.Value == SrdoActiveFlag, _initialized);
            }

            _activationStateChanged = false;
        }

        /// <summary>
        /// Polls on a background task every 5 seconds while the page is active and stops as soon as
        /// the tool is reported installed.
        /// </summary>
        private void StartCrcToolAvailabilityUpdateTask()
        {
            Task.Run(async () =>
            {
                while (_isActive)
                {
                    NotifyOfPropertyChange(nameof(CanStartCrcTool));
                    NotifyOfPropertyChange(nameof(ShowOpenCrcToolWebPageLink));

                    if (CanStartCrcTool)
                    {
                        break;
                    }

                    await Task.Delay(TimeSpan.FromSeconds(5));
                }
            });
        }

        private bool IsSdroActive()
        {
            return _informationDirectionParameter.Value == SrdoActiveFlag;
        }

        private void OnParameterChanged()
        {
            IsButtonValidateConfigurationEnabled = CheckSignaturesAvailable();
        }

        /// <summary>
        /// When the device is null the comparison is true but the ?. call is skipped, so nothing
        /// happens.
        /// </summary>
        private void SetOperationalModeIfNecessary()
        {
            if (_canOpenDevice?.NmtService.NmtState != NmtState.Operational)
            {
                _canOpenDevice?.NmtService.StartNode();
            }
        }

        /// <summary>
        /// Each pass writes both flags, then the loop increment re-reads validity; with a retry
        /// count of 3 there are at most three writes, and the loop stops early on the first
        /// successful read.
        /// </summary>
        private bool TryUpdateValidationChanges(ushort retryCount)
        {
            var isConfigurationValid = false;

            for (var i = 0; i < retryCount && !isConfigurationValid; i++, isConfigurationValid = IsConfigurationValid())
            {
                _configurationValidParameter.Value = ConfigurationValidFlag;
                ((IDeviceParameter)_configurationValidParameter).ForceUpdate();

                _applicationValidParameter.Value = ConfigurationValidFlag;
                ((IDeviceParameter)_applicationValidParameter).ForceUpdate();
            }

            // The indicators are refreshed whether or not validation succeeded, so the UI shows
            // which block failed.
            UpdateSignatureState();

            return isConfigurationValid;
        }

        private void UpdateSignatureState()
        {
            SafetyConfigurationViewModel.ApplicationParameterBlockVm.SignatureValid = _applicationValidParameter.Value == ConfigurationValidFlag;
            SafetyConfigurationViewModel.CommunicationParameterBlockVm.SignatureValid = _configurationValidParameter.Value == ConfigurationValidFlag;
        }

        /// <summary>
        /// Both parameters are refreshed from the device when needed before being compared against
        /// the valid flag.
        /// </summary>
        private bool IsConfigurationValid()
        {
            ((IDeviceParameter)_configurationValidParameter).UpdateIfDynamicOrNotInSync();
            ((IDeviceParameter)_applicationValidParameter).UpdateIfDynamicOrNotInSync();

            return _configurationValidParameter.Value == ConfigurationValidFlag &&
                   _applicationValidParameter.Value == ConfigurationValidFlag;
        }

        /// <summary>
        /// The trace view model is created first because the IsSrdoActiveChecked assignment below
        /// can reach code that uses it; the signature parameters are looked up afterwards and are
        /// only subscribed in Activate.
        /// </summary>
        private void Initialize()
        {
            CanOpenSrdoTraceViewModel = new CanOpenSrdoTraceViewModel();
            // Before activation, the button is enabled only when the device does not already
            // report a valid configuration.
            IsButtonValidateConfigurationEnabled = IsConfigurationValid() == false;
            IsSrdoActiveChecked = IsSdroActive();

            _srdo1SignatureParameter = _deviceModel.GetParameter<Srdo1SignatureParameter>();
            _srdo2SignatureParameter = _deviceModel.GetParameter<Srdo2SignatureParameter>();
            _srdo3SignatureParameter = _deviceModel.GetParameter<Srdo3SignatureParameter>();

            _positionConfigurationSignatureParameter = _deviceModel.GetParameter<PositionConfigurationSignatureParameter>();
            _speedConfigurationSignatureParameter = _deviceModel.GetParameter<SpeedConfigurationSignatureParameter>();
            _accelerationConfigurationSignatureParameter = _deviceModel.GetParameter<AccelerationConfigurationSignatureParameter>();

            _srdo1InformationParameter = _deviceModel.GetParameter<Srdo1InformationDirectionParameter>();
            _srdo2InformationParameter = _deviceModel.GetParameter<Srdo2InformationDirectionParameter>();
            _srdo3InformationParameter = _deviceModel.GetParameter<Srdo3InformationDirectionParameter>();

            UpdateSignatureState();
        }

        private void AttachEvents()
        {
            _srdo1SignatureParameter.ValueChanged += OnValueChanged;
            _srdo2SignatureParameter.ValueChanged += OnValueChanged;
            _srdo3SignatureParameter.ValueChanged += OnValueChanged;

            _positionConfigurationSignatureParameter.ValueChanged += OnValueChanged;
            _speedConfigurationSignatureParameter.ValueChanged += OnValueChanged;
            _accelerationConfigurationSignatureParameter.ValueChanged += OnValueChanged;

            _srdo1InformationParameter.ValueChanged += OnValueChanged;
            _srdo2InformationParameter.ValueChanged += OnValueChanged;
            _srdo3InformationParameter.ValueChanged += OnValueChanged;
        }

        private void DetachEvents()
        {
            _srdo1InformationParameter.ValueChanged -= OnValueChanged;
            _srdo2InformationParameter.ValueChanged -= OnValueChanged;
            _srdo3InformationParameter.ValueChanged -= OnValueChanged;

            _srdo1SignatureParameter.ValueChanged -= OnValueChanged;
            _srdo2SignatureParameter.ValueChanged -= OnValueChanged;
            _srdo3SignatureParameter.ValueChanged -= OnValueChanged;

            _positionConfigurationSignatureParameter.ValueChanged -= OnValueChanged;
            _speedConfigurationSignatureParameter.ValueChanged -= OnValueChanged;
            _accelerationConfigurationSignatureParameter.ValueChanged -= OnValueChanged;
        }

        /// <summary>
        /// Fails if any SRDO signature is zero; then, for each SRDO whose information direction is
        /// active, fails if its paired signature (SRDO1 position, SRDO2 speed, SRDO3 acceleration)
        /// is zero.
        /// </summary>
        private bool CheckSignaturesAvailable()
        {
            if (_srdo1SignatureParameter.Value == SrdoInactiveFlag || _srdo2SignatureParameter.Value == SrdoInactiveFlag ||
                _srdo3SignatureParameter.Value == SrdoInactiveFlag)
            {
                return false;
            }

            var p1SignaturePending = _srdo1InformationParameter.Value == SrdoActiveFlag && _positionConfigurationSignatureParameter.Value == 0;
            var s1SignaturePending = _srdo2InformationParameter.Value == SrdoActiveFlag && _speedConfigurationSignatureParameter.Value == 0;
            var a1SignaturePending = _srdo3InformationParameter.Value == SrdoActiveFlag && _accelerationConfigurationSignatureParameter.Value == 0;

            if (p1SignaturePending || s1SignaturePending || a1SignaturePending)
            {
                return false;
            }

            // Assigns and returns true in one step, recording that all required signatures were
            // present.
            return _allSignaturesAvailable = true;
        }

        /// <summary>
        /// Shared handler for all nine watched parameters; any change recomputes whether validation
        /// can be started.
        /// </summary>
        private void OnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            IsButtonValidateConfigurationEnabled = CheckSignaturesAvailable();
        }
    }
}
