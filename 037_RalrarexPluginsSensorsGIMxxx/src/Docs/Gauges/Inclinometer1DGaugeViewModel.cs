/*
 * View model for a one-axis inclinometer gauge that subscribes to a longitudinal slope signal,
 * stores each scaled value in Value and exposes it as formatted text. It also provides a
 * background image path chosen from the concrete device model type. UpdateSignal moves the
 * subscription to a new signal and resets the value to NaN, and Dispose detaches the current
 * handler.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs.Gauges;

public class Inclinometer1DGaugeViewModel : Screen, IDeviceDocComponent, IDisposable
{
    private const string ResourcePath = "/Ralrarex.Plugins.Sensors.GIMxxx;Component/resources/";

    private const string Gim140OneDimension = "D-0836-0-DCH-GIM140R-bg_print.png";
    private const string Gim500OneDimension = "D-0757-0-DCH-GIM500-bg_print.png";
    private const string Gim600OneDimension = "GIM600R_Top_1_Kabel_Alu-bg_screen.png";
    private const string Gim700OneDimension = "D-0860-0-DCH-GIM741DR-bg_print.png";

    private readonly IDeviceModel _deviceModel;

    private INumericSignal _slopeLongitudinalSignal;
    private double _value;

    public Inclinometer1DGaugeViewModel(IDeviceModel deviceModel, INumericSignal slopeLongitudinalSignal)
    {
        _deviceModel = deviceModel;
        // Going through UpdateSignal makes the constructor subscribe the same way as a later swap
        // and start at NaN.
        UpdateSignal(slopeLongitudinalSignal);
    }

    public string OneDimensionImageSource => ResourcePath + GetGimImageSource();

    public string ValueText => GetValueAsString();

    public double Value
    {
        get => _value;
        set
        {
            Set(ref _value, value);
            // ValueText is computed from Value, so its change is raised by hand for the binding to
            // refresh.
            NotifyOfPropertyChange(nameof(ValueText));
        }
    }

    public void Dispose()
    {
        _slopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);
    }

    public void UpdateSignal(INumericSignal signal)
    {
        _slopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);
        _slopeLongitudinalSignal = signal;
        _slopeLongitudinalSignal?.SubscribeSignaled(SlopeLongitudinalSignal_Signaled);

        // Resetting to NaN makes ValueText show "---" until the new signal raises its first value,
        // so the previous signal's reading is not shown.
        Value = double.NaN;
    }

    private string GetValueAsString()
    {
        if (_slopeLongitudinalSignal == null)
            return "---";

        // NaN gives "---", and a null result from ToNumberString becomes an empty string.
        return !double.IsNaN(Value)
            ? Value.ToNumberString(_slopeLongitudinalSignal.NumberFormat, 15) ?? ""
            : "---";
    }

    private void SlopeLongitudinalSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        Value = e.ScaledValue;
    }

    private string GetGimImageSource()
    {
        // Matched on the model's runtime type, so the one- and two-axis models of each family
        // share one image.
        switch (_deviceModel)
        {
            case GIM140DeviceModel1Dim0540:
            case GIM140DeviceModel2Dim0540:
                return Gim140OneDimension;
            case GIM500DeviceModel1Dim0040:
            case GIM500DeviceModel2Dim0040:
                return Gim500OneDimension;
            case Gim600DeviceModel1Dim0600:
            case Gim600DeviceModel2Dim0600:
            case Gim600DrDeviceModel1Dim0601:
            case Gim600DrDeviceModel2Dim0601:
                return Gim600OneDimension;
            case GIM700DeviceModel1Dim0060:
            case GIM700DeviceModel2Dim0061:
                return Gim700OneDimension;
        }

        // Any model type not listed above falls back to the GIM140 image.
        return Gim140OneDimension;
    }
}
