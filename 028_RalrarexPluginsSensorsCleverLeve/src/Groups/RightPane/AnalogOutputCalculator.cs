using Ralrarex.Common.SensorPlugin.ValueHandler;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane;

/// <summary>
/// Maps a 0 to 100 measurement onto the analog output current range, zoomed to a from/to window and
/// clamped to min/max ampere.
/// </summary>
public class AnalogOutputCalculator
{
    private const float ZoomScaling = 0.1f;
    private readonly float _maxAmpere;
    private readonly float _minAmpere;

    private float _lastAnalogZoomFromValue;
    /// <summary>
    /// The default zoom window of 0 to 1000 (raw, 0 to 100 after ZoomScaling) means no zoom.
    /// </summary>
    private float _lastAnalogZoomToValue = 1000;
    private double _lastMeasurementValue;

    private bool _reverseAnalogOutput;

    public AnalogOutputCalculator(float minAmpere, float maxAmpere)
    {
        _minAmpere = minAmpere;
        _maxAmpere = maxAmpere;
        ScaledValueHandler = new NumericCustomizableValueHandler<double>(x => CalculateValueWithZoom(x));
    }

    public IValueHandler<double> ScaledValueHandler { get; }

    public void SetReverseAnalogOutput(bool reverseAnalogOutput)
    {
        _reverseAnalogOutput = reverseAnalogOutput;
    }

    public void SetZoom(float from, float to)
    {
        _lastAnalogZoomFromValue = from;
        _lastAnalogZoomToValue = to;
        UpdateGaugeValue();
    }

    public void SetLastMeasurementValue(double value)
    {
        _lastMeasurementValue = value;
        UpdateGaugeValue();
    }

    /// <summary>
    /// Example with 4 to 20 mA and raw zoom 200 to 700: the divisor is 50 and the gradient is 0.32,
    /// so x=50 gives 50*0.32-6.4+4=13.6. The factor ZoomScaling brings the raw zoom bounds to the
    /// scale of x, which is already scaled.
    /// </summary>
    private double CalculateValueWithZoom(double x)
    {
        var gradient = GetGradient();
        var t = _lastAnalogZoomFromValue * ZoomScaling * gradient;
        var u = x * gradient - t + _minAmpere;

        if (u > _maxAmpere) return _maxAmpere;
        if (u < _minAmpere) return _minAmpere;

        return u;
    }

    private float GetGradient()
    {
        var divisor = GetDivisor();
        // A zero-width zoom window (from equals to) falls back to a gradient of 1 instead of
        // dividing by zero.
        return divisor != 0 ? (_maxAmpere - _minAmpere) / divisor : 1f;
    }

    private float GetDivisor()
    {
        return (_lastAnalogZoomToValue - _lastAnalogZoomFromValue) * ZoomScaling;
    }

    /// <summary>
    /// Reversal is applied before scaling, so the measurement is flipped within 0 to 100 and then
    /// mapped onto the current range.
    /// </summary>
    private void UpdateGaugeValue()
    {
        var value = _lastMeasurementValue;
        if (_reverseAnalogOutput)
            value = 100 - value;
        // SetValue runs the handler's conversion, which is CalculateValueWithZoom.
        ScaledValueHandler?.SetValue(value);
    }
}
