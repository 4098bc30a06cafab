/*
 * Limits a value using factor and offset, with overloads for long and float. The clamped result
 * comes back through the out parameter and the outcome through the bool. Min and Max are settable.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public interface INumericLimiter
{
    bool ValuesHaveBeenSet { get; }
    double Min { get; set; }
    double Max { get; set; }
    bool Limit (long unlimitedValue, double factor, double offset, out long limitedValue);
    bool Limit(float unlimitedValue, double factor, double offset, out float limitedValue);
}
