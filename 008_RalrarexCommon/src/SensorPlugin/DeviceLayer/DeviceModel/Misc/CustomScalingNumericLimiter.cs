using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

/// <summary>
/// Limits in scaled values that a scaling of their own (not the parameter's factor and offset)
/// turns into the raw bounds a raw value is kept within.
/// </summary>
public class CustomScalingNumericLimiter : INumericLimiter
{
    private readonly IDeviceParameterScaling<double, double> _scaling;

    public CustomScalingNumericLimiter(double min, double max, IDeviceParameterScaling<double, double> scaling)
    {
        Min = min;
        Max = max;
        _scaling = scaling;
    }

    public bool ValuesHaveBeenSet => true;

    public double Min { get; set; }

    public double Max { get; set; }

    public bool Limit(long unlimitedValue, double factor, double offset, out long limitedValue)
    {
        var (lower, upper) = RawBounds();
        limitedValue = (long)Math.Clamp(unlimitedValue, Math.Ceiling(lower), Math.Floor(upper));
        return true;
    }

    public bool Limit(float unlimitedValue, double factor, double offset, out float limitedValue)
    {
        var (lower, upper) = RawBounds();
        limitedValue = (float)Math.Clamp(unlimitedValue, lower, upper);
        return true;
    }

    private (double Lower, double Upper) RawBounds()
    {
        var first = _scaling.Unscale(Min);
        var second = _scaling.Unscale(Max);
        return (Math.Min(first, second), Math.Max(first, second));
    }
}
