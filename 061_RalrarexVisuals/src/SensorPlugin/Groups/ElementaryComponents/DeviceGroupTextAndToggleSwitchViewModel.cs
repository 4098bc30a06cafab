/*
 * Binds an on/off switch to one of five sources chosen by the constructor: a long parameter with a
 * true and a false enum state, a boolean parameter, one bit of a bit-field parameter, a boolean
 * PDO signal that may be negated, or an adapter. User changes enter through the IsToggleChecked
 * setter, which passes them on to the source. Parameter writes run on the thread pool and are then
 * read back. Values from the device come in through UpdateDisplayedValues, which writes the
 * backing field directly, so showing a value never writes it back. Signal values that arrive
 * within three seconds of a user write are stored but not shown.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

#region Usings

#endregion

public class DeviceGroupTextAndToggleSwitchViewModel : DeviceGroupComponentBase
{
    /// <summary>
    /// Number of seconds after a user write to the signal during which incoming signal events only
    /// update the stored value, so the switch keeps the user's choice meanwhile.
    /// </summary>
    private const double WritePdoTimeOut = 3.0;

    private readonly IToggleSwitchAdapter _adapter;
    private readonly int _bitFieldBitIndex;
    private readonly IBitFieldParameter _bitFieldParameter;
    private readonly IBooleanParameter _booleanParameter;
    private readonly Enum _falseState;
    private readonly bool _negateSignaledValue;
    private readonly IPdoSignal<bool> _signal;
    private readonly ILongParameter _stateParameter;
    private readonly Enum _trueState;
    private string _descriptionToolTip;
    private bool _isToggleChecked;
    private bool _signaledValue;
    /// <summary>
    /// Starts at construction time, so signal events in the first three seconds after construction
    /// are also held back from the display.
    /// </summary>
    private DateTime _requestTimeStamp = DateTime.Now;

    public DeviceGroupTextAndToggleSwitchViewModel(string descriptionText, ILongParameter parameter, Enum trueState,
        Enum falseState)
        : base(parameter)
    {
        // Each constructor fills exactly one source field and leaves the others null. The
        // assignment checks and the if chains below rely on that.
        _stateParameter = parameter;
        DescriptionText = descriptionText;
        _trueState = trueState;
        _falseState = falseState;
        UpdateDisplayedValues();
    }

    public DeviceGroupTextAndToggleSwitchViewModel(ILongParameter parameter, Enum trueState, Enum falseState)
        : base(parameter)
    {
        _stateParameter = parameter;
        DescriptionText = parameter.Title;
        _trueState = trueState;
        _falseState = falseState;
        UpdateDisplayedValues();
    }

    public DeviceGroupTextAndToggleSwitchViewModel(string descriptionText, IBooleanParameter parameter)
        : base(parameter)
    {
        _booleanParameter = parameter;
        DescriptionText = descriptionText;
        UpdateDisplayedValues();
    }

    public DeviceGroupTextAndToggleSwitchViewModel(IBooleanParameter parameter) : base(parameter)
    {
        _booleanParameter = parameter;
        DescriptionText = parameter.Title;
        UpdateDisplayedValues();
    }

    public DeviceGroupTextAndToggleSwitchViewModel(IBitFieldParameter parameter, int bitIndex) : base(parameter)
    {
        _bitFieldParameter = parameter;
        _bitFieldBitIndex = bitIndex;
        DescriptionText = parameter.Title;
        UpdateDisplayedValues();
    }

    public DeviceGroupTextAndToggleSwitchViewModel(string descriptionText, IBitFieldParameter parameter, int bitIndex) : base(
        parameter)
    {
        DescriptionText = descriptionText;
        _bitFieldParameter = parameter;
        _bitFieldBitIndex = bitIndex;
        UpdateDisplayedValues();
    }

    // ReSharper disable once IntroduceOptionalParameters.Global
    public DeviceGroupTextAndToggleSwitchViewModel(string descriptionText, IPdoSignal<bool> signal, bool negateSignaledValue = false)
        : base((IDeviceParameter)null)
    {
        DescriptionText = descriptionText;
        _signal = signal;
        _negateSignaledValue = negateSignaledValue;
        // The handler is attached here rather than on activation and is removed only in Dispose,
        // so the component receives signal values for its whole lifetime.
        _signal.Signaled += Signaled;
    }

    public DeviceGroupTextAndToggleSwitchViewModel(string descriptionText, IToggleSwitchAdapter adapter) : base((IDeviceParameter)null)
    {
        _adapter = adapter;
        DescriptionText = descriptionText;
        // As with the signal, this subscription lasts until Dispose, which also disposes the
        // adapter if it is disposable.
        _adapter.ValueChanged += Adapter_ValueChanged;
    }

    // ReSharper disable once IntroduceOptionalParameters.Global
    public DeviceGroupTextAndToggleSwitchViewModel(IPdoSignal<bool> signal, bool negateSignaledValue = false) : base((IDeviceParameter)null)
    {
        DescriptionText = signal.Title;
        DescriptionToolTip = signal.TitleToolTip;
        _signal = signal;
        _negateSignaledValue = negateSignaledValue;
        _signal.Signaled += Signaled;
    }

    private bool IsParameterAssigned => _stateParameter != null || _booleanParameter != null || _bitFieldParameter != null;

    private bool IsSignalAssigned => _signal != null;

    private bool IsAdapterAssigned => _adapter != null;

    /// <summary>
    /// The switch reads Value whenever ValueChanged fires and assigns Value when the user toggles;
    /// neither direction applies negation.
    /// </summary>
    public interface IToggleSwitchAdapter
    {
        public event EventHandler ValueChanged;

        public bool Value { get; set; }
    }

    public bool IsToggleChecked
    {
        get => _isToggleChecked;
        set
        {
            // Set returns false for an unchanged value, so setting the same state writes nothing
            // to the device.
            var valueChanged = Set(ref _isToggleChecked, value);
            if (valueChanged == false)
            {
                return;
            }

            // The parameter is checked first, then the signal, then the adapter. Since only one
            // source is assigned, at most one write path runs.
            if (IsParameterAssigned)
            {
                UpdateParameterValue();
                return;
            }

            if (IsSignalAssigned)
            {
                UpdateSignalValue();
                return;
            }

            if (IsAdapterAssigned)
            {
                UpdateAdapterValue();
            }
        }
    }

    public string DescriptionToolTip
    {
        get => _descriptionToolTip;
        set => Set(ref _descriptionToolTip, value);
    }

    public override void Dispose()
    {
        if (_signal != null)
        {
            _signal.Signaled -= Signaled;
        }

        if (_adapter != null)
        {
            _adapter.ValueChanged -= Adapter_ValueChanged;
            if (_adapter is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        base.Dispose();
    }

    /// <summary>
    /// Constructors call this method, and sealing it keeps derived classes from changing what runs
    /// during construction.
    /// </summary>
    public sealed override void UpdateDisplayedValues()
    {
        var oldValue = _isToggleChecked;

        // For a state parameter where neither the true nor the false state is active, the field
        // keeps its previous value. For example, a third state leaves the switch where it was.
        if (_stateParameter != null)
        {
            if (_stateParameter.IsStateActive(_trueState))
            {
                _isToggleChecked = true;
            }
            else if (_stateParameter.IsStateActive(_falseState))
            {
                _isToggleChecked = false;
            }
        }
        else if (_booleanParameter != null)
        {
            _isToggleChecked = _booleanParameter.Value;
        }
        else if (_bitFieldParameter != null)
        {
            _isToggleChecked = _bitFieldParameter.GetStateForBitIndex(_bitFieldBitIndex);
        }
        else if (_signal != null)
        {
            // The stored value stays as the device sent it, so each call shows the same state.
            _isToggleChecked = _negateSignaledValue ? !_signaledValue : _signaledValue;
        }
        else if (_adapter != null)
        {
            // The adapter path reuses the stored signaled value and applies no negation.
            _isToggleChecked = _signaledValue;
        }

        // The property change is raised by hand because the setter was bypassed.
        if (oldValue != _isToggleChecked)
        {
            NotifyOfPropertyChange(nameof(IsToggleChecked));
        }
    }

    private void Adapter_ValueChanged(object sender, EventArgs e)
    {
        _signaledValue = _adapter.Value;
        UpdateDisplayedValues();
    }

    private void UpdateAdapterValue()
    {
        _adapter.Value = _isToggleChecked;
    }

    private void Signaled(object sender, StateSignaledEventArgs args)
    {
        _signaledValue = Convert.ToBoolean(args.Value);

        // For example, after a user write at time t, an event at t+2 s is stored but not shown,
        // and the next event after t+3 s shows the latest stored value. Nothing refreshes the
        // display on its own when the window ends.
        if (DateTime.Now.Subtract(_requestTimeStamp).TotalSeconds > WritePdoTimeOut)
        {
            UpdateDisplayedValues();
        }
    }

    private void UpdateParameterValue()
    {
        // Fire and forget: the write and read-back run in the background and their exceptions are
        // handled there.
        _ = WriteValueToParameterAndValidate();
    }

    private async Task WriteValueToParameterAndValidate()
    {
        try
        {
            // The write and the read-back run one after the other, each on the thread pool, so the
            // parameter access stays off the thread that set the property.
            await Task.Run(WriteValueToParameter);
            await Task.Run(ValidateWrittenValue);
        }
        catch (Exception)
        {
            // The write or read-back failed, so the switch shows the parameter's value again.
            UpdateDisplayedValues();
        }
        // Runs after both success and failure, since any exception is caught above.
        UpdateVariableState();
    }

    /// <summary>
    /// Reads IsToggleChecked when the task runs, not when the toggle happened.
    /// </summary>
    private void WriteValueToParameter()
    {
        if (_stateParameter != null)
        {
            _stateParameter.SetActiveState(IsToggleChecked ? _trueState : _falseState);
        }
        else if (_booleanParameter != null)
        {
            _booleanParameter.Value = IsToggleChecked;
        }
        else if (_bitFieldParameter != null)
        {
            _bitFieldParameter.SetStateForBitIndex(_bitFieldBitIndex, IsToggleChecked);
        }
    }

    /// <summary>
    /// These are independent ifs, but only one source is ever set, so at most one validation runs.
    /// </summary>
    private void ValidateWrittenValue()
    {
        if (_stateParameter != null)
        {
            ValidateStateValue();
        }

        if (_booleanParameter != null)
        {
            ValidateBoolValue();
        }

        if (_bitFieldParameter != null)
        {
            ValidateBitFieldValue();
        }
    }

    private void ValidateStateValue()
    {
        _stateParameter.UpdateIfErrorOrUnread();
        // Any state other than the true state reads back as off. The field is set past the setter,
        // so reading back a third state does not write the false state to the device.
        Set(ref _isToggleChecked, _stateParameter.IsStateActive(_trueState), nameof(IsToggleChecked));
    }

    private void ValidateBoolValue()
    {
        _booleanParameter.UpdateIfErrorOrUnread();
        // Goes through the setter. A read-back equal to the current value changes nothing, while a
        // different one updates the switch and starts another write of that value.
        IsToggleChecked = _booleanParameter.Value;
    }

    private void ValidateBitFieldValue()
    {
        _bitFieldParameter.UpdateIfErrorOrUnread();
        IsToggleChecked = _bitFieldParameter.GetStateForBitIndex(_bitFieldBitIndex);
    }

    private void UpdateSignalValue()
    {
        // The timestamp is taken before writing, which opens the window in which Signaled holds
        // back display updates.
        _requestTimeStamp = DateTime.Now;

        var valueToWrite = IsToggleChecked;

        // The device gets the raw value, mirroring the inversion in UpdateDisplayedValues. With
        // negation on, checking the switch writes false, and a later signaled false displays as
        // checked.
        if (_negateSignaledValue)
        {
            valueToWrite = !valueToWrite;
        }

        _signal.Write(valueToWrite);
    }
}
