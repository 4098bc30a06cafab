/*
 * View model for a block of safety parameters and their signature. The constructor stores its
 * dependencies and calls Initialize, which wraps each numeric parameter in a
 * SafetyParameterViewModel, subscribes to each one's change event, and builds a hex box for the
 * signature parameter. Parameter edits reach UpdateValidationFlag on a thread-pool task, which
 * invokes the change callback and then either lets the pre-operational helper prompt the user or
 * clears the signature. The _initialized flag makes ChangeConfigurationState and
 * UpdateValidationFlag do nothing until Initialize has finished. Dispose removes the event
 * handlers, disposes the child view models and raises Disposed.
 */
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety;

public class SafetyParameterBlockViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable, INotifyDisposed
{
    private readonly Ralrarex.Common.Utils.IClipboard _clipboard;
    /// <summary>
    /// When true, the signature box is always enabled, and configuration changes also refresh the
    /// activation-state parameter.
    /// </summary>
    private readonly bool _configurationBlock;
    private readonly Action _parameterChangedAction;
    private readonly List<INumericParameter> _parameters;
    private readonly INumericParameter _signatureParameter;
    private readonly IWindowManager _windowManager;
    private bool _initialized;
    private bool _isConfigurationEnabled;
    private bool _isSignatureEnabled;
    /// <summary>
    /// Sender of the last handled change notification; a second notification in a row from the same
    /// sender is skipped.
    /// </summary>
    private NumericBoxViewModel _lastNumericBoxVm;
    private PreOperationalStateHelper _preOperationalStateHelper;
    private string _signatureHexValue;
    private string _signatureHexValueWithTitle;
    private IValueBoxViewModel _signatureParameterVm;
    private string _signatureTitle;
    private bool _signatureValid;

    /// <summary>
    /// View model of the first parameter in the list, refreshed by UpdateActivationState and
    /// UpdateSrdoActivationState.
    /// </summary>
    private SafetyParameterViewModel _activationSateParameterVm;

    public SafetyParameterBlockViewModel(IWindowManager windowManager, List<INumericParameter> parameters,
        INumericParameter signatureParameter, bool configurationBlock, Action parameterChangedAction, Ralrarex.Common.Utils.IClipboard clipboard)
    {
        _windowManager = windowManager;
        _parameters = parameters;
        _signatureParameter = signatureParameter;
        _configurationBlock = configurationBlock;
        _parameterChangedAction = parameterChangedAction;
        _clipboard = clipboard;
        // Runs once here; calling Initialize again would add duplicate view models and event
        // subscriptions.
        Initialize();
    }

    public BindableCollection<SafetyParameterViewModel> SafetyParametersVms { get; } = new();

    public IValueBoxViewModel SignatureParameterVm
    {
        get => _signatureParameterVm;
        set => Set(ref _signatureParameterVm, value);
    }

    public string SignatureTitle
    {
        get => _signatureTitle;
        set => Set(ref _signatureTitle, value);
    }

    public bool IsConfigurationEnabled
    {
        get => _isConfigurationEnabled;
        set => Set(ref _isConfigurationEnabled, value);
    }

    public string SignatureHexValue
    {
        get => _signatureHexValue;
        set => Set(ref _signatureHexValue, value);
    }

    public string SignatureHexValueWithTitle
    {
        get => _signatureHexValueWithTitle;
        set => Set(ref _signatureHexValueWithTitle, value);
    }

    public bool SignatureValid
    {
        get => _signatureValid;
        set => Set(ref _signatureValid, value);
    }

    public bool IsSignatureEnabled
    {
        get => _isSignatureEnabled;
        set => Set(ref _isSignatureEnabled, value);
    }

    public void Dispose()
    {
        _signatureParameter.ValueChanged -= Signature_OnValueChanged;
        (SignatureParameterVm as IDisposable)?.Dispose();
        SignatureParameterVm = null;
        foreach (var safetyParameterViewModel in SafetyParametersVms)
        {
            safetyParameterViewModel.NumericParameterChanged -= SafetyParameterViewModel_OnNumericParameterChanged;
        }

        SafetyParametersVms.DisposeItems();
        Disposed?.Invoke(this, EventArgs.Empty);
    }

    public void Initialize()
    {
        for (var i = 0; i < _parameters.Count; i++)
        {
            // Information-direction and validation-time parameters get useActivation false; every
            // other parameter gets true.
            var useActivation = !(_parameters[i] is ISrdo1InformationDirectionParameter ||
                                  _parameters[i] is ISrdo2InformationDirectionParameter ||
                                  _parameters[i] is ISrdo3InformationDirectionParameter ||
                                  _parameters[i] is ISrdo1ValidationTimeParameter ||
                                  _parameters[i] is ISrdo2ValidationTimeParameter ||
                                  _parameters[i] is ISrdo3ValidationTimeParameter);
            var safetyParameterViewModel = new SafetyParameterViewModel(_parameters[i], useActivation, _clipboard);
            safetyParameterViewModel.NumericParameterChanged += SafetyParameterViewModel_OnNumericParameterChanged;
            SafetyParametersVms.Add(safetyParameterViewModel);
            // Only index 0 is kept, so with an empty list the field stays null, which the
            // null-conditional calls below allow for.
            if (i == 0)
            {
                _activationSateParameterVm = SafetyParametersVms[i];
            }
        }

        _signatureParameter.ValueChanged += Signature_OnValueChanged;
        SignatureParameterVm = new HexBoxViewModel(_signatureParameter);
        // IsConfigurationEnabled still has its default of false here, so at construction the box
        // is enabled only for a configuration block.
        SignatureParameterVm.IsEnabled = _configurationBlock || IsConfigurationEnabled;
        SignatureTitle = _signatureParameter.Title;
        // GetHexValue returns an empty string for a negative value.
        SignatureHexValue = GetHexValue((long)_signatureParameter.ScaledValue);
        SetSignatureTitle();

        _preOperationalStateHelper = new PreOperationalStateHelper(this, _windowManager);

        // Set last, so that configuration and validation calls made before setup is complete do
        // nothing.
        _initialized = true;
    }

    public void ChangeConfigurationState(bool enabled)
    {
        if (_initialized)
        {
            IsConfigurationEnabled = enabled;
            SignatureParameterVm.IsEnabled = _configurationBlock || IsConfigurationEnabled;
            if (_configurationBlock)
            {
                UpdateActivationState();
            }

            // Runs whether configuration was enabled or disabled, recomputing SignatureValid.
            ResetSignature();
        }
    }

    public void AssignService(INmtService service)
    {
        // Relies on the helper created in Initialize, which the constructor has already run.
        _preOperationalStateHelper.AssignService(service);
    }

    public void UpdateValidationFlag()
    {
        if (_initialized)
        {
            _parameterChangedAction?.Invoke();
            // Outside pre-operational state, the signature is left unchanged and the helper may
            // show its dialog; in pre-operational state the signature is cleared.
            if (!_preOperationalStateHelper.IsPreOperationalStateEnabled())
            {
                _preOperationalStateHelper.ShowPreOperationlDialogIfRequired();
            }
            else
            {
                ResetSignature();
            }
        }
    }

    public event EventHandler Disposed;

    public void CopyHexValueToClipboard()
    {
        _clipboard.SetText(SignatureHexValue);
    }

    public void UpdateSrdoActivationState()
    {
        // Only redisplays the current value, whereas UpdateActivationState forces an update of the
        // parameter itself.
        _activationSateParameterVm?.ParameterValueVm?.UpdateDisplayedValue();
        _activationSateParameterVm?.UpdateParameterValueInfo();
    }

    private void UpdateActivationState()
    {
        _activationSateParameterVm?.Parameter.ForceUpdate();
        _activationSateParameterVm?.UpdateParameterValueInfo();
    }

    private void ResetSignature()
    {
        // The signature is zeroed only in pre-operational state, but SignatureValid is recomputed
        // in both cases, so a nonzero signature stays valid otherwise.
        if (_preOperationalStateHelper.IsPreOperationalStateEnabled())
        {
            _signatureParameter.ScaledValue = 0;
            _signatureParameter.ForceUpdate();
            SignatureParameterVm.UpdateDisplayedValue();
        }

        SignatureValid = _signatureParameter.ScaledValue != 0;
    }

    private void SafetyParameterViewModel_OnNumericParameterChanged(object sender, PropertyChangedEventArgs e)
    {
        // This alternates for one sender: A fires and is handled, A fires again and is skipped, A
        // fires a third time and is handled. If the sender is not a NumericBoxViewModel, the field
        // becomes null and no event is skipped.
        if (_lastNumericBoxVm == sender)
        {
            _lastNumericBoxVm = null;
            return;
        }

        _lastNumericBoxVm = sender as NumericBoxViewModel;

        // Runs on the thread pool, so UpdateValidationFlag and everything it calls run off the
        // caller's thread.
        Task.Run(UpdateValidationFlag);
    }

    private string GetHexValue(long value)
    {
        var target = string.Empty;
        // X2 pads to at least two digits: 10 gives "0x0A" and 4096 gives "0x1000"; negative values
        // give an empty string.
        if (value >= 0)
        {
            target = $"0x{value:X2}";
        }

        return target;
    }

    private void Signature_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        var deviceParameter = sender as IDeviceParameter;
        // A change that did not come from a local edit, arriving outside pre-operational state,
        // only triggers the dialog and leaves the displayed signature untouched.
        if (deviceParameter is not null && deviceParameter.VariableState != VariableState.LocallyChanged
            && !_preOperationalStateHelper.IsPreOperationalStateEnabled())
        {
            _preOperationalStateHelper.ShowPreOperationlDialogIfRequired();
            return;
        }

        SignatureParameterVm.UpdateDisplayedValue();
        if (_signatureParameter.ScaledValue == 0)
        {
            SignatureValid = false;
        }

        // The unboxing cast succeeds only if e.Value holds a boxed long.
        SignatureHexValue = GetHexValue((long)e.Value);
        SetSignatureTitle();
    }

    private void SetSignatureTitle()
    {
        // Uses the parameter's current ScaledValue rather than the event value, so it also works
        // when called from Initialize.
        SignatureHexValueWithTitle = $"{SignatureTitle}: {GetHexValue((long)_signatureParameter.ScaledValue)}";
    }
}
