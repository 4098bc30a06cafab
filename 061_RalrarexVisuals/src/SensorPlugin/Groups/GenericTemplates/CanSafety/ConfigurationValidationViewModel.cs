/*
 * Shows a device's safety-configuration validation status as bindable icons and tooltips: one per
 * SRDO signature, one per SRDO-linked parameter signature, and one overall. Six signature
 * parameters, three SRDO state parameters and two validity parameters are taken from the device
 * model at construction. Handlers are attached on activation and removed on deactivation or
 * disposal. Each change ends in UpdateSignatureState, which classifies every signature, raises
 * icon and tooltip notifications, and folds the results into ConfigurationStateIcon and
 * ValidationIsRequired. ValidateConfiguration asks the event distributor for validation and clears
 * the outstanding flag, which otherwise shows nonzero, unconfirmed signatures as Required rather
 * than Incorrect.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;

public class ConfigurationValidationViewModel : Screen, IDisposable
{
    /// <summary>
    /// Value that both validity parameters must equal exactly to count as valid; UpdateValidation
    /// and the two validity handlers compare against it.
    /// </summary>
    private const uint ConfigurationValidFlag = 0xA5;
    /// <summary>
    /// An SRDO state value of exactly 1 marks that SRDO enabled. IsSrdoInactive treats only 0 as
    /// inactive, so a value such as 2 shows the SRDO as not enabled while its parameter signature
    /// is still classified.
    /// </summary>
    private const long SrdoActiveFlag = 1;

    private readonly IAccelerationConfigurationSignatureParameter _accelerationConfigurationSignatureParameter;
    private readonly ISafetyApplicationValidParameter _applicationValidParameter;
    private readonly ISafetyConfigurationValidParameter _configurationValidParameter;
    private readonly IPositionConfigurationSignatureParameter _positionConfigurationSignatureParameter;
    private readonly IResourceManager _resourceManager;
    private readonly ISafetyConfigurationEventDistributor _safetyConfigurationEventDistributor;
    private readonly ISpeedConfigurationSignatureParameter _speedConfigurationSignatureParameter;
    private readonly ISrdo1SignatureParameter _srdo1SignatureParameter;
    private readonly ISrdo1InformationDirectionParameter _srdo1StateParameter;
    private readonly ISrdo2SignatureParameter _srdo2SignatureParameter;
    private readonly ISrdo2InformationDirectionParameter _srdo2StateParameter;
    private readonly ISrdo3SignatureParameter _srdo3SignatureParameter;
    private readonly ISrdo3InformationDirectionParameter _srdo3StateParameter;
    private bool _applicationValid;
    /// <summary>
    /// Running overall state; reset to Valid at the start of each UpdateSignatureState and lowered
    /// by DetermineConfigurationState.
    /// </summary>
    private SignatureParameterState _configurationSignatureState;
    private bool _configurationValid;
    private bool _isSrdo1StateEnabled;
    private bool _isSrdo2StateEnabled;
    private bool _isSrdo3StateEnabled;
    /// <summary>
    /// True only while ValidateConfiguration runs, so the validity handlers ignore value changes
    /// raised during the validation request.
    /// </summary>
    private bool _validateSignatures;

    private bool _validationIsRequired;

    /// <summary>
    /// While true, a nonzero signature whose validity flag is not set shows as Required instead of
    /// Incorrect. It is set at construction and by each validity change, and cleared only by
    /// ValidateConfiguration.
    /// </summary>
    private bool _validationOutstanding;

    /// <summary>
    /// Resolves all parameters once and seeds the SRDO enabled flags from current values; icons
    /// stay null until activation or ValidateConfiguration runs UpdateSignatureState.
    /// </summary>
    public ConfigurationValidationViewModel(IDeviceModel deviceModel,
        IResourceManager resourceManager,
        ISafetyConfigurationEventDistributor safetyConfigurationEventDistributor)
    {
        _resourceManager = resourceManager;
        _safetyConfigurationEventDistributor = safetyConfigurationEventDistributor;
        _configurationValidParameter = deviceModel.GetParameter<ISafetyConfigurationValidParameter>();
        _applicationValidParameter = deviceModel.GetParameter<ISafetyApplicationValidParameter>();
        _srdo1StateParameter = deviceModel.GetParameter<ISrdo1InformationDirectionParameter>();
        _srdo2StateParameter = deviceModel.GetParameter<ISrdo2InformationDirectionParameter>();
        _srdo3StateParameter = deviceModel.GetParameter<ISrdo3InformationDirectionParameter>();
        IsSrdo1StateEnabled = IsSrdoActive(_srdo1StateParameter.Value);
        IsSrdo2StateEnabled = IsSrdoActive(_srdo2StateParameter.Value);
        IsSrdo3StateEnabled = IsSrdoActive(_srdo3StateParameter.Value);

        _srdo1SignatureParameter = deviceModel.GetParameter<ISrdo1SignatureParameter>();
        _srdo2SignatureParameter = deviceModel.GetParameter<ISrdo2SignatureParameter>();
        _srdo3SignatureParameter = deviceModel.GetParameter<ISrdo3SignatureParameter>();
        _positionConfigurationSignatureParameter = deviceModel.GetParameter<IPositionConfigurationSignatureParameter>();
        _speedConfigurationSignatureParameter = deviceModel.GetParameter<ISpeedConfigurationSignatureParameter>();
        _accelerationConfigurationSignatureParameter =
            deviceModel.GetParameter<IAccelerationConfigurationSignatureParameter>();
        _validationOutstanding = true;
    }

    /// <summary>
    /// Brushes are looked up on every access, so each icon built below queries the resource manager
    /// again.
    /// </summary>
    public SolidColorBrush WebGreyBrush => _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGreyBackground");

    public SolidColorBrush WebRedBrush => _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebRed");

    public SolidColorBrush WebGreenBrush => _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGreen");

    public SolidColorBrush WebDarkGreyBrush => _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebDarkGrey");

    public bool IsSrdo1StateEnabled
    {
        get => _isSrdo1StateEnabled;
        set => Set(ref _isSrdo1StateEnabled, value);
    }

    public bool IsSrdo2StateEnabled
    {
        get => _isSrdo2StateEnabled;
        set => Set(ref _isSrdo2StateEnabled, value);
    }

    public bool IsSrdo3StateEnabled
    {
        get => _isSrdo3StateEnabled;
        set => Set(ref _isSrdo3StateEnabled, value);
    }

    public bool ValidationIsRequired
    {
        get => _validationIsRequired;
        set => Set(ref _validationIsRequired, value);
    }

    /// <summary>
    /// These icon and tooltip properties raise no notification themselves; SetSignatureState and
    /// UpdateSignatureState call NotifyOfPropertyChange after each assignment.
    /// </summary>
    public ImageSource Srdo1SignatureIcon { get; set; }

    public ImageSource Srdo2SignatureIcon { get; set; }

    public ImageSource Srdo3SignatureIcon { get; set; }

    public ImageSource Srdo1ParameterSignatureIcon { get; set; }

    public ImageSource Srdo2ParameterSignatureIcon { get; set; }

    public ImageSource Srdo3ParameterSignatureIcon { get; set; }

    public ImageSource ConfigurationStateIcon { get; set; }

    public string Srdo1ToolTip { get; set; }

    public string Srdo2ToolTip { get; set; }

    public string Srdo3ToolTip { get; set; }

    public string Srdo1ParameterToolTip { get; set; }

    public string Srdo2ParameterToolTip { get; set; }

    public string Srdo3ParameterToolTip { get; set; }

    /// <summary>
    /// Uses the same detach path as deactivation, so a view model disposed while still active stops
    /// receiving parameter events.
    /// </summary>
    public void Dispose()
    {
        DetachEvents();
    }

    public void ValidateConfiguration()
    {
        // Must be set before the request: otherwise a validity handler triggered by it would set
        // _validationOutstanding back to true, undoing the next line.
        _validateSignatures = true;
        _validationOutstanding = false;
        _safetyConfigurationEventDistributor.RequestSignatureValidation();
        // The skipped handlers did not update the cached flags, so they are read directly here,
        // and this must come before UpdateSignatureState, which classifies from those flags.
        UpdateValidation();
        UpdateSignatureState();
        // Cleared afterwards so that later device changes again mark validation outstanding.
        _validateSignatures = false;
    }

    protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        DetachEvents();
        return base.OnDeactivateAsync(close, cancellationToken);
    }

    /// <summary>
    /// Attaching also refreshes validity and all signature states, so values that changed while
    /// inactive are picked up.
    /// </summary>
    protected override Task OnActivateAsync(CancellationToken cancellationToken)
    {
        AttachEvents();
        return base.OnActivateAsync(cancellationToken);
    }

    private void DetachEvents()
    {
        _applicationValidParameter.ValueChanged -= ApplicationValidParameter_OnValueChanged;
        _configurationValidParameter.ValueChanged -= ConfigurationValidParameter_OnValueChanged;
        _srdo1StateParameter.ValueChanged -= Srdo1State_OnValueChanged;
        _srdo2StateParameter.ValueChanged -= Srdo2State_OnValueChanged;
        _srdo3StateParameter.ValueChanged -= Srdo3State_OnValueChanged;

        _srdo1SignatureParameter.ValueChanged -= ParameterSignature_OnValueChanged;
        _srdo2SignatureParameter.ValueChanged -= ParameterSignature_OnValueChanged;
        _srdo3SignatureParameter.ValueChanged -= ParameterSignature_OnValueChanged;
        _positionConfigurationSignatureParameter.ValueChanged -= ParameterSignature_OnValueChanged;
        _speedConfigurationSignatureParameter.ValueChanged -= ParameterSignature_OnValueChanged;
        _accelerationConfigurationSignatureParameter.ValueChanged -= ParameterSignature_OnValueChanged;
    }

    private void UpdateValidation()
    {
        // Only an exact match counts; any other value, zero included, leaves the flag false.
        _applicationValid = _applicationValidParameter.Value == ConfigurationValidFlag;
        _configurationValid = _configurationValidParameter.Value == ConfigurationValidFlag;
    }

    private void AttachEvents()
    {
        _configurationValidParameter.ValueChanged += ConfigurationValidParameter_OnValueChanged;
        _applicationValidParameter.ValueChanged += ApplicationValidParameter_OnValueChanged;
        _srdo1StateParameter.ValueChanged += Srdo1State_OnValueChanged;
        _srdo2StateParameter.ValueChanged += Srdo2State_OnValueChanged;
        _srdo3StateParameter.ValueChanged += Srdo3State_OnValueChanged;

        _srdo1SignatureParameter.ValueChanged += ParameterSignature_OnValueChanged;
        _srdo2SignatureParameter.ValueChanged += ParameterSignature_OnValueChanged;
        _srdo3SignatureParameter.ValueChanged += ParameterSignature_OnValueChanged;
        _positionConfigurationSignatureParameter.ValueChanged += ParameterSignature_OnValueChanged;
        _speedConfigurationSignatureParameter.ValueChanged += ParameterSignature_OnValueChanged;
        _accelerationConfigurationSignatureParameter.ValueChanged += ParameterSignature_OnValueChanged;

        // Handlers only see later changes, so the current values are read once here.
        UpdateValidation();
        UpdateSignatureState();
    }

    private void ConfigurationValidParameter_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Skipped during ValidateConfiguration, which reads the value itself after the request.
        if (_validateSignatures)
        {
            return;
        }

        // e.Value must hold a boxed long, since the cast unboxes it. The event's value is used
        // rather than reading the parameter again.
        _configurationValid = (long)e.Value == ConfigurationValidFlag;
        // A changed validity value makes the last validation stale, so nonzero signatures with an
        // unset flag show Required again instead of Incorrect.
        _validationOutstanding = true;
        UpdateSignatureState();
    }

    private void ApplicationValidParameter_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        if (_validateSignatures)
        {
            return;
        }

        _applicationValid = (long)e.Value == ConfigurationValidFlag;
        _validationOutstanding = true;
        UpdateSignatureState();
    }

    private bool IsSrdoActive(long value)
    {
        return value == SrdoActiveFlag;
    }

    /// <summary>
    /// Refreshes both validity parameters. This method does not assign _configurationValid or
    /// _applicationValid itself, so new values reach those fields only through the validity
    /// handlers.
    /// </summary>
    private void ReadConfigurationState()
    {
        _configurationValidParameter.ForceUpdate();
        _configurationValidParameter.UpdateIfDynamicOrNotInSync();
        _applicationValidParameter.ForceUpdate();
        _applicationValidParameter.UpdateIfDynamicOrNotInSync();
    }

    private void Srdo1State_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // This only feeds the bound flag; the signature classification reads the state parameter
        // again in IsSrdoInactive.
        IsSrdo1StateEnabled = IsSrdoActive((long)e.Value);
        ReadConfigurationState();
        // All signatures are re-evaluated, so the overall icon and ValidationIsRequired are
        // recomputed here as well.
        UpdateSignatureState();
    }

    private void Srdo2State_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        IsSrdo2StateEnabled = IsSrdoActive((long)e.Value);
        ReadConfigurationState();
        UpdateSignatureState();
    }

    private void Srdo3State_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        IsSrdo3StateEnabled = IsSrdoActive((long)e.Value);
        ReadConfigurationState();
        UpdateSignatureState();
    }

    private ImageSource GetValidSignatureImageSource()
    {
        return _resourceManager.GetGeometryImage("GCheckCircleOutline", WebGreenBrush);
    }

    private ImageSource GetIncorrectSignatureImageSource()
    {
        return _resourceManager.GetGeometryImage("GHighlightOff", WebRedBrush);
    }

    private ImageSource GetEmptySignatureImageSource()
    {
        return _resourceManager.GetGeometryImage("GRadioButtonUnchecked", WebDarkGreyBrush);
    }

    private ImageSource GetInactiveImageSource()
    {
        return _resourceManager.GetGeometryImage("GRemoveCircleOutline", WebGreyBrush);
    }

    private ImageSource GetSignatureNotValidatedImageSource()
    {
        return _resourceManager.GetGeometryImage("GCheckCircleOutline", WebDarkGreyBrush);
    }

    /// <summary>
    /// Classifies a parameter signature tied to an SRDO. Example: SRDO enabled, application flag
    /// not set, signature 42 and no validation since the last change gives Required; after
    /// ValidateConfiguration, with the flag still unset, the same signature gives Incorrect.
    /// </summary>
    private void UpdateApplicationSignatureState(ILongParameter longParameter)
    {
        // Inactive is checked first, so a disabled SRDO never affects the overall state, whatever
        // its signature holds.
        if (IsSrdoInactive(longParameter))
        {
            SetSignatureState(longParameter, SignatureParameterState.Inactive);
            return;
        }

        if (_applicationValid)
        {
            // With the flag set, a zero signature still needs validation, so it shows Required.
            if (longParameter.Value != 0)
            {
                SetSignatureState(longParameter, SignatureParameterState.Valid);
                return;
            }

            SetSignatureState(longParameter, SignatureParameterState.Required);
            return;
        }

        // A zero signature with the flag unset is Missing, whether or not validation is
        // outstanding.
        if (longParameter.Value == 0)
        {
            SetSignatureState(longParameter, SignatureParameterState.Missing);
            return;
        }

        if (_validationOutstanding)
        {
            SetSignatureState(longParameter, SignatureParameterState.Required);
            return;
        }

        SetSignatureState(longParameter, SignatureParameterState.Incorrect);
    }

    /// <summary>
    /// Required and Valid use the same geometry and differ only in brush, dark grey versus green.
    /// </summary>
    private ImageSource GetSignatureRelatedImage(SignatureParameterState signatureState)
    {
        switch (signatureState)
        {
            case SignatureParameterState.Missing:
                return GetEmptySignatureImageSource();
            case SignatureParameterState.Inactive:
                return GetInactiveImageSource();
            case SignatureParameterState.Required:
                return GetSignatureNotValidatedImageSource();
            case SignatureParameterState.Valid:
                return GetValidSignatureImageSource();
            case SignatureParameterState.Incorrect:
                return GetIncorrectSignatureImageSource();
            // Any other value yields null, which leaves the bound icon empty.
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps each application signature to its SRDO: position to 1, speed to 2, acceleration to 3.
    /// The state parameter is refreshed before it is read; any other parameter, including the three
    /// SRDO signatures, is never inactive.
    /// </summary>
    private bool IsSrdoInactive(ILongParameter longParameter)
    {
        switch (longParameter)
        {
            case IPositionConfigurationSignatureParameter _:
                _srdo1StateParameter.UpdateIfDynamicOrNotInSync();
                return _srdo1StateParameter.Value == 0;
            case ISpeedConfigurationSignatureParameter _:
                _srdo2StateParameter.UpdateIfDynamicOrNotInSync();
                return _srdo2StateParameter.Value == 0;
            case IAccelerationConfigurationSignatureParameter _:
                _srdo3StateParameter.UpdateIfDynamicOrNotInSync();
                return _srdo3StateParameter.Value == 0;
            default:
                return false;
        }
    }

    /// <summary>
    /// Six SetSignatureState calls can each lower the overall state. The three SRDO signatures are
    /// never Inactive, so at least three states always feed the result.
    /// </summary>
    private void UpdateSignatureState()
    {
        // Reset each pass; without it the overall state could only ever move downwards across
        // updates.
        _configurationSignatureState = SignatureParameterState.Valid;

        UpdateConfigurationSignatureState(_srdo1SignatureParameter);
        UpdateConfigurationSignatureState(_srdo2SignatureParameter);
        UpdateConfigurationSignatureState(_srdo3SignatureParameter);
        UpdateApplicationSignatureState(_positionConfigurationSignatureParameter);
        UpdateApplicationSignatureState(_speedConfigurationSignatureParameter);
        UpdateApplicationSignatureState(_accelerationConfigurationSignatureParameter);

        ConfigurationStateIcon = GetSignatureRelatedImage(_configurationSignatureState);
        NotifyOfPropertyChange(nameof(ConfigurationStateIcon));

        // True when the resulting state is Incorrect or Required, false for Valid or Missing;
        // Inactive never reaches the overall state.
        ValidationIsRequired = _configurationSignatureState == SignatureParameterState.Incorrect ||
                               _configurationSignatureState == SignatureParameterState.Required;
    }

    /// <summary>
    /// Shared by all six signature parameters: any change re-reads validity and reclassifies every
    /// signature, not just the sender.
    /// </summary>
    private void ParameterSignature_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        ReadConfigurationState();
        UpdateSignatureState();
    }

    /// <summary>
    /// Keeps the overall state at the lowest numeric SignatureParameterState seen, so the enum's
    /// member order decides which state dominates. Inactive is skipped so that disabled SRDOs never
    /// become the overall state.
    /// </summary>
    private void DetermineConfigurationState(SignatureParameterState signatureState)
    {
        if (signatureState == SignatureParameterState.Inactive)
        {
            return;
        }

        if (signatureState < _configurationSignatureState)
        {
            _configurationSignatureState = signatureState;
        }
    }

    private void SetSignatureState(ILongParameter longParameter, SignatureParameterState signatureState)
    {
        // The overall state is updated before the switch, so it changes even when the switch below
        // matches none of its cases.
        DetermineConfigurationState(signatureState);

        // Matches concrete parameter classes rather than the interfaces held in the fields; an
        // object that only implements the interface updates no icon or tooltip.
        switch (longParameter)
        {
            case Srdo1SignatureParameter _:
                Srdo1SignatureIcon = GetSignatureRelatedImage(signatureState);
                NotifyOfPropertyChange(nameof(Srdo1SignatureIcon));
                Srdo1ToolTip = EnumUtils.GetDescription(signatureState);
                NotifyOfPropertyChange(nameof(Srdo1ToolTip));
                break;
            case Srdo2SignatureParameter _:
                Srdo2SignatureIcon = GetSignatureRelatedImage(signatureState);
                NotifyOfPropertyChange(nameof(Srdo2SignatureIcon));
                Srdo2ToolTip = EnumUtils.GetDescription(signatureState);
                NotifyOfPropertyChange(nameof(Srdo2ToolTip));
                break;
            case Srdo3SignatureParameter _:
                Srdo3SignatureIcon = GetSignatureRelatedImage(signatureState);
                NotifyOfPropertyChange(nameof(Srdo3SignatureIcon));
                Srdo3ToolTip = EnumUtils.GetDescription(signatureState);
                NotifyOfPropertyChange(nameof(Srdo3ToolTip));
                break;
            case PositionConfigurationSignatureParameter _:
                Srdo1ParameterSignatureIcon = GetSignatureRelatedImage(signatureState);
                NotifyOfPropertyChange(nameof(Srdo1ParameterSignatureIcon));
                Srdo1ParameterToolTip = EnumUtils.GetDescription(signatureState);
                NotifyOfPropertyChange(nameof(Srdo1ParameterToolTip));
                break;
            case SpeedConfigurationSignatureParameter _:
                Srdo2ParameterSignatureIcon = GetSignatureRelatedImage(signatureState);
                NotifyOfPropertyChange(nameof(Srdo2ParameterSignatureIcon));
                Srdo2ParameterToolTip = EnumUtils.GetDescription(signatureState);
                NotifyOfPropertyChange(nameof(Srdo2ParameterToolTip));
                break;
            case AccelerationConfigurationSignatureParameter _:
                Srdo3ParameterSignatureIcon = GetSignatureRelatedImage(signatureState);
                NotifyOfPropertyChange(nameof(Srdo3ParameterSignatureIcon));
                Srdo3ParameterToolTip = EnumUtils.GetDescription(signatureState);
                NotifyOfPropertyChange(nameof(Srdo3ParameterToolTip));
                break;
        }
    }

    /// <summary>
    /// Same decision order as UpdateApplicationSignatureState, but against the configuration flag
    /// and with no inactive check, so SRDO signatures are classified even when their SRDO is
    /// disabled.
    /// </summary>
    private void UpdateConfigurationSignatureState(ILongParameter longParameter)
    {
        if (_configurationValid)
        {
            if (longParameter.Value != 0)
            {
                SetSignatureState(longParameter, SignatureParameterState.Valid);
                return;
            }

            SetSignatureState(longParameter, SignatureParameterState.Required);
            return;
        }

        if (longParameter.Value == 0)
        {
            SetSignatureState(longParameter, SignatureParameterState.Missing);
            return;
        }

        if (_validationOutstanding)
        {
            SetSignatureState(longParameter, SignatureParameterState.Required);
            return;
        }

        SetSignatureState(longParameter, SignatureParameterState.Incorrect);
    }
}
