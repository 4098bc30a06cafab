/*
 * Shows live encoder readings for the right pane: position, step speed and rpm, each rendered as
 * text or as "---". A PositionValueSignalSelector chooses which position signal is active. When
 * its choice changes, the view model moves its Signaled and BaseSignalChanged handlers to the new
 * signal. Each Signaled event stores the latest scaled value in a field, and an update method
 * formats it. IsActiveChanged events clear the stored value and refresh the not-mapped warnings.
 * The units-per-revolution parameter splits the position into multi-turn (quotient) and
 * single-turn (remainder) texts, and Dispose detaches the signal and selector handlers.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Groups.RightPane;

public class MeasurementValueViewModel : Screen, IDisposable
{
    /// <summary>
    /// Placeholder used whenever a value is unknown, the signal is inactive or a division by zero
    /// would be needed.
    /// </summary>
    private const string InvalidValueText = "---";

    private readonly IEAMxxxDeviceModelBase _deviceModel;
    private string _absolutePositionText = "---";
    private INumericSignal? _activePositionValueSignal;
    private ICalculatedActiveUnitsPerRevolutionParameter? _activeUnitsPerRevolutionParameter;
    private bool _isAbsolutePositionEnabled;
    private bool _isMultiTurnEnabled;
    /// <summary>
    /// The three last-value fields hold NaN until a sample arrives, and are reset to NaN after
    /// reselection or an active-state change, so stale readings render as "---".
    /// </summary>
    private double _lastRpmValue = double.NaN;
    private double _lastSpeedValue = double.NaN;
    private double _lastValue = double.NaN;
    private string _multiTurnText;
    /// <summary>
    /// Taken from the active position signal, falling back to TwoDecimal. It is also used to format
    /// the step speed and rpm texts.
    /// </summary>
    private NumberFormat _numberFormat;
    private PositionValueSignalSelector? _positionValueSignalSelector;
    private RpmSpeedValueSignal? _rpmSpeedSignal;
    private string? _rpmSpeedValueText;
    private bool _showPositionNotMappedWarning;
    private bool _showRpmNotMappedWarning;
    private bool _showSpeedNotMappedWarning;
    private string _singleTurnText;
    private ISpeedValueSignal? _stepSpeedSignal;
    private string? _stepSpeedValueText;
    private string? _title;
    /// <summary>
    /// Divisor for the multi-turn/single-turn split. It starts at 1 and is overwritten from the
    /// parameter during Initialize; a value of zero makes both split texts "---".
    /// </summary>
    private long _unitsPerRevolution = 1;

    public MeasurementValueViewModel(IEAMxxxDeviceModelBase deviceModel)
    {
        _deviceModel = deviceModel;
        Initialize();
    }

    public string PositionNotMappedWarningToolTip =>
        $"The {_activePositionValueSignal?.Title} signal is not mapped. To map the signal, use the PDO configuration tool.";

    public string SpeedNotMappedWarningToolTip =>
        $"The {_stepSpeedSignal?.Title} signal is not mapped. To map the signal, use the PDO configuration tool.";

    public string RpmNotMappedWarningToolTip =>
        $"The {_rpmSpeedSignal?.Title ?? string.Empty} signal is not mapped. To map the signal, use the PDO configuration tool.";

    public bool IsStepSpeedSignalEnabled => _stepSpeedSignal != null;
    public bool IsRpmSpeedSignalEnabled => _rpmSpeedSignal != null;

    public string AbsolutePositionText
    {
        get => _absolutePositionText;
        set => Set(ref _absolutePositionText, value);
    }

    public string? StepSpeedValueText
    {
        get => _stepSpeedValueText;
        set => Set(ref _stepSpeedValueText, value);
    }

    public string? RpmSpeedValueText
    {
        get => _rpmSpeedValueText;
        set => Set(ref _rpmSpeedValueText, value);
    }

    public string SingleTurnText
    {
        get => _singleTurnText;
        set => Set(ref _singleTurnText, value);
    }

    public string MultiTurnText
    {
        get => _multiTurnText;
        set => Set(ref _multiTurnText, value);
    }

    public string? Title
    {
        get => _title;
        set => Set(ref _title, value);
    }

    public bool ShowPositionNotMappedWarning
    {
        get => _showPositionNotMappedWarning;
        private set => Set(ref _showPositionNotMappedWarning, value);
    }

    public bool ShowSpeedNotMappedWarning
    {
        get => _showSpeedNotMappedWarning;
        private set => Set(ref _showSpeedNotMappedWarning, value);
    }

    public bool ShowRpmNotMappedWarning
    {
        get => _showRpmNotMappedWarning;
        private set => Set(ref _showRpmNotMappedWarning, value);
    }

    public bool IsMultiTurnEnabled
    {
        get => _isMultiTurnEnabled;
        set => Set(ref _isMultiTurnEnabled, value);
    }

    public bool IsAbsolutePositionEnabled
    {
        get => _isAbsolutePositionEnabled;
        set => Set(ref _isAbsolutePositionEnabled, value);
    }

    /// <summary>
    /// Detaches handlers from the selector, the currently active position signal, both speed
    /// signals and the units-per-revolution parameter; null-conditionals skip signals the device
    /// does not have.
    /// </summary>
    public void Dispose()
    {
        if (_positionValueSignalSelector != null)
        {
            _positionValueSignalSelector.SelectedSignalChanged -= PositionValueSignalSelector_SelectedSignalChanged;
        }

        _activePositionValueSignal?.UnsubscribeSignaled(PositionValueSignalSignaled);
        _activePositionValueSignal?.UnsubscribeBaseSignalChanged(PositionValueSignalBaseSignalChanged);
        _stepSpeedSignal?.UnsubscribeSignaled(StepSpeedSignal_Signaled);
        _stepSpeedSignal?.UnsubscribeIsActiveChanged(StepSpeedSignal_IsActiveChanged);
        _rpmSpeedSignal?.UnsubscribeSignaled(RpmSpeedSignal_Signaled);
        _rpmSpeedSignal?.UnsubscribeIsActiveChanged(RpmSpeedSignal_IsActiveChanged);
        _activeUnitsPerRevolutionParameter?.UnsubscribeValueChanged(ActiveUnitsPerRevolutionParameter_ValueChanged);
    }

    private void Initialize()
    {
        // Multi-turn devices show both absolute position and revolution count; for other devices
        // those two texts are never written and only the single-turn text is updated.
        IsAbsolutePositionEnabled = IsMultiTurnEnabled = _deviceModel is IMultiturnDevice;

        // Initialize position signal
        _positionValueSignalSelector = new PositionValueSignalSelector(_deviceModel);
        _positionValueSignalSelector.SelectedSignalChanged += PositionValueSignalSelector_SelectedSignalChanged;

        // Initialize sensor signals
        if (_deviceModel.HasSignal<SpeedValueSignal>())
        {
            _stepSpeedSignal = _deviceModel.GetSignal<SpeedValueSignal>();
            _stepSpeedSignal.SubscribeSignaled(StepSpeedSignal_Signaled);
            _stepSpeedSignal.SubscribeIsActiveChanged(StepSpeedSignal_IsActiveChanged);
        }

        if (_deviceModel.HasSignal<RpmSpeedValueSignal>())
        {
            _rpmSpeedSignal = _deviceModel.GetSignal<RpmSpeedValueSignal>();
            _rpmSpeedSignal.SubscribeSignaled(RpmSpeedSignal_Signaled);
            _rpmSpeedSignal.SubscribeIsActiveChanged(RpmSpeedSignal_IsActiveChanged);
        }

        // Order matters: the active signal must be chosen before its title and format are read.
        // Units per revolution must also be known before the measurement text divides by it.
        UpdateActivePositionSignal();
        UpdatePropertiesFromPositionSignal();
        InitUnitsPerRevolution();
        UpdateMeasurementText();
        UpdateSpeedText();
        UpdateRpmText();
        UpdateWarnings();
    }

    private void UpdateWarnings()
    {
        ShowPositionNotMappedWarning = _activePositionValueSignal == null;
        // With no speed signal the comparison is null == false, which is false, so no warning is
        // shown for an absent signal.
        ShowSpeedNotMappedWarning = _stepSpeedSignal?.IsActive == false;
        ShowRpmNotMappedWarning = _rpmSpeedSignal?.IsActive == false;
    }

    private void PositionValueSignalSelector_SelectedSignalChanged(object? sender, EventArgs e)
    {
        UpdateActivePositionSignal();
        UpdatePropertiesFromPositionSignal();
        ShowPositionNotMappedWarning = _activePositionValueSignal == null;
        _lastValue = double.NaN;
        UpdateMeasurementText();
    }

    private void RpmSpeedSignal_IsActiveChanged(object? sender, EventArgs e)
    {
        // The null-forgiving operator relies on this handler only being subscribed after
        // _rpmSpeedSignal was assigned.
        ShowRpmNotMappedWarning = !_rpmSpeedSignal!.IsActive;

        _lastRpmValue = double.NaN;
        UpdateRpmText();
    }

    private void StepSpeedSignal_IsActiveChanged(object? sender, EventArgs e)
    {
        ShowSpeedNotMappedWarning = _stepSpeedSignal?.IsActive == false;

        _lastSpeedValue = double.NaN;
        UpdateSpeedText();
    }

    private void PositionValueSignalBaseSignalChanged(object? sender, EventArgs e)
    {
        // This is important because this signal could have been on an inactive PDO. When the PDO is activated, this
        // event receives the correct update delegate and the value is updated.
        UpdatePropertiesFromPositionSignal();
        UpdateMeasurementText();
    }

    private void UpdatePropertiesFromPositionSignal()
    {
        // With no active signal the concatenation yields just ":", because a null string
        // concatenates as empty.
        Title = _activePositionValueSignal?.Title + ":";
        _numberFormat = _activePositionValueSignal?.NumberFormat ?? NumberFormat.TwoDecimal;
    }

    private void InitUnitsPerRevolution()
    {
        // This is needed so that when electronic gear factor is mapped, the revolutions and measurement unit values are output correctly
        if (_deviceModel.HasParameter<ICalculatedActiveUnitsPerRevolutionWithElectronicGearParameter>())
        {
            _activeUnitsPerRevolutionParameter =
                _deviceModel.GetParameter<ICalculatedActiveUnitsPerRevolutionWithElectronicGearParameter>();
        }
        else
        {
            _activeUnitsPerRevolutionParameter =
                _deviceModel.GetParameter<ICalculatedActiveUnitsPerRevolutionParameter>();
        }

        // Keeps _unitsPerRevolution in step with later parameter changes; the following call seeds
        // it immediately.
        _activeUnitsPerRevolutionParameter.ValueChanged += ActiveUnitsPerRevolutionParameter_ValueChanged;
        UpdateUnitsPerRevolution();
    }

    private void ActiveUnitsPerRevolutionParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateUnitsPerRevolution();
    }

    private void UpdateUnitsPerRevolution()
    {
        // The cast truncates toward zero, e.g. a scaled value of 4096.7 becomes 4096.
        _unitsPerRevolution = (long)_activeUnitsPerRevolutionParameter!.ScaledValue;
    }

    // Position value event handling
    private void PositionValueSignalSignaled(object? sender, NumericSignaledEventArgs e)
    {
        // The value is stored even if the signal is inactive; UpdateMeasurementText decides
        // whether it is shown.
        _lastValue = e.ScaledValue;
        UpdateMeasurementText();
    }

    private void StepSpeedSignal_Signaled(object? sender, NumericSignaledEventArgs e)
    {
        _lastSpeedValue = e.ScaledValue;
        UpdateSpeedText();
    }

    private void RpmSpeedSignal_Signaled(object? sender, NumericSignaledEventArgs e)
    {
        _lastRpmValue = e.ScaledValue;
        UpdateRpmText();
    }

    private void UpdateActivePositionSignal()
    {
        // Handlers are removed from the previous signal before the field is replaced, so the old
        // signal can no longer push values into this view.
        _activePositionValueSignal?.UnsubscribeSignaled(PositionValueSignalSignaled);
        _activePositionValueSignal?.UnsubscribeBaseSignalChanged(PositionValueSignalBaseSignalChanged);
        // The selected entry may carry no signal, leaving the field null. Callers then show the
        // not-mapped warning and "---" texts.
        _activePositionValueSignal = _positionValueSignalSelector!.SelectedSignal.Signal;

        _activePositionValueSignal?.SubscribeSignaled(PositionValueSignalSignaled);
        _activePositionValueSignal?.SubscribeBaseSignalChanged(PositionValueSignalBaseSignalChanged);

        // Prevents a reading from the previous signal from being displayed under the new signal's
        // title.
        _lastValue = double.NaN;
    }

    private void UpdateMeasurementText()
    {
        if (_activePositionValueSignal == null)
        {
            SetPositionTextsToInvalidValue();
            return;
        }

        // A value is rendered only when the signal reports active and at least one sample has
        // arrived since the last reset.
        if (_activePositionValueSignal.IsActive == true && !double.IsNaN(_lastValue))
        {
            if (IsAbsolutePositionEnabled)
            {
                AbsolutePositionText = _lastValue.ToNumberString(_numberFormat) ?? "";
            }

            if (IsMultiTurnEnabled)
            {
                // Integer division on the truncated position, e.g. 10000 with 4096 units gives 2
                // revolutions. For -5000 it gives -1, because C# division truncates toward zero.
                MultiTurnText = _unitsPerRevolution != 0
                    ? (((long)_lastValue / _unitsPerRevolution)).ToNumberString() ?? ""
                    : InvalidValueText;
            }

            // Computed regardless of multi-turn support. With the same 4096 units, 10000 gives
            // 1808 and -5000 gives -904, since the remainder takes the dividend's sign.
            SingleTurnText = _unitsPerRevolution != 0
                ? (((long)_lastValue % _unitsPerRevolution)).ToNumberString() ?? ""
                : InvalidValueText;
        }
        else
        {
            SetPositionTextsToInvalidValue();
        }
    }

    /// <summary>
    /// Respects the same enable flags as UpdateMeasurementText, so texts that are never displayed
    /// stay untouched.
    /// </summary>
    private void SetPositionTextsToInvalidValue()
    {
        if (IsAbsolutePositionEnabled)
        {
            AbsolutePositionText = InvalidValueText;
        }

        if (IsMultiTurnEnabled)
        {
            MultiTurnText = InvalidValueText;
        }

        SingleTurnText = InvalidValueText;
    }

    private void UpdateSpeedText()
    {
        if (_stepSpeedSignal == null)
        {
            return;
        }

        if(_stepSpeedSignal.IsActive == true)
        { 
            // Speed is formatted with the position signal's number format, not one of its own.
            StepSpeedValueText = !double.IsNaN(_lastSpeedValue) ? _lastSpeedValue.ToNumberString(_numberFormat) ?? "" : InvalidValueText;
        }
        else
        {
            StepSpeedValueText = InvalidValueText;
        }

        // The warning is recomputed on every speed update, so it always mirrors the signal's
        // current IsActive state.
        ShowSpeedNotMappedWarning = !_stepSpeedSignal.IsActive;
    }

    private void UpdateRpmText()
    {
        if (_rpmSpeedSignal == null)
        {
            return;
        }
    
        if (_rpmSpeedSignal.IsActive == true)
        {
            // Same rule as step speed: an active signal with no sample yet shows "---", and the
            // number format again comes from the position signal.
            RpmSpeedValueText = !double.IsNaN(_lastRpmValue) ? _lastRpmValue.ToNumberString(_numberFormat) ?? "" : "---";
        }
        else
        {
            RpmSpeedValueText = InvalidValueText;
        }

        // Refreshed here as well as in the IsActiveChanged handler, so a Signaled event also
        // corrects the warning.
        ShowRpmNotMappedWarning = !_rpmSpeedSignal.IsActive;
    }
}
