/*
 * Feeds three displayed values from device signals: temperature in Celsius, the main measurement,
 * and loop current in milliamperes. The constructor subscribes to the measurement, output current
 * and temperature signals, and each handler copies the event's ScaledValue into LastValue of the
 * matching view model. Only the measurement's unit varies. The base class calls
 * DisplayOutputUnitParameterUpdated when the unit or display mode parameter changes, and the
 * constructor triggers it once so the unit is right from the start. Dispose removes the three
 * signal handlers, then the base subscriptions.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Ralrarex.Plugins.Sensors.DFON.Parameters;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.RightPane.MeasurementValue;

public class MeasurementValueViewModel : ViewModelWithDisplayOutputUnitBase
{
    private readonly INumericSignal _measurementSignal;
    private readonly INumericSignal _outputCurrentSignal;
    private readonly INumericSignal _temperatureSignal;
    /// <summary>
    /// The third argument is 1d for temperature and measurement, but
    /// DfonDeviceModelBase.LoopCurrentScaleFactor for loop current.
    /// </summary>
    public DisplayedValueViewModel DisplayTemperatureVm { get; } = new(Unit.Celsius, NumberFormat.FiveDecimal, 1d);
    /// <summary>
    /// Starts as Unit.None and takes DisplayValueUnit when the constructor calls
    /// UpdateDisplayOutputUnitParameter.
    /// </summary>
    public DisplayedValueViewModel DisplayValueVm { get; } = new(Unit.None, NumberFormat.FiveDecimal, 1d);
    public DisplayedValueViewModel LoopCurrentVm { get; } = new(Unit.Milliampere, NumberFormat.FiveDecimal, DfonDeviceModelBase.LoopCurrentScaleFactor);

    public MeasurementValueViewModel(IDeviceModel deviceModel) : base(deviceModel)
    {
        _measurementSignal = deviceModel.GetSignal<IMeasurementValueSignal>();
        _measurementSignal.Signaled += MeasurementSignal_Signaled;

        _outputCurrentSignal = deviceModel.GetSignal<IOutputCurrentSignal>();
        _outputCurrentSignal.Signaled += OutputCurrentSignal_Signaled;

        _temperatureSignal = deviceModel.GetSignal<ITemperatureSignal>();
        _temperatureSignal.Signaled += TemperatureSignal_Signaled;

        // Without this call DisplayValueVm would keep Unit.None until one of the two watched
        // parameters changed.
        UpdateDisplayOutputUnitParameter();
    }

    #region Parameters Updated

    protected override void DisplayOutputUnitParameterUpdated(
        IDisplayOutputUnitParameter displayOutputUnitParameter)
    {
        // The argument is not used; the unit is read afresh through DisplayValueUnit, and
        // temperature and loop current keep their fixed units.
        DisplayValueVm.Unit = DisplayValueUnit;
    }

    #endregion

    #region IDisposable

    public override void Dispose()
    {
        _measurementSignal.Signaled -= MeasurementSignal_Signaled;
        _outputCurrentSignal.Signaled -= OutputCurrentSignal_Signaled;
        _temperatureSignal.Signaled -= TemperatureSignal_Signaled;

        // Runs after the signal handlers are removed, so the base can drop its parameter
        // subscriptions.
        base.Dispose();
    }

    #endregion

    #region Event Listeners

    private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        // Each event overwrites the previous value; nothing is buffered or averaged.
        DisplayValueVm.LastValue = e.ScaledValue;
    }

    private void OutputCurrentSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        LoopCurrentVm.LastValue = e.ScaledValue;
    }

    private void TemperatureSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        DisplayTemperatureVm.LastValue = e.ScaledValue;
    }

    #endregion
}
