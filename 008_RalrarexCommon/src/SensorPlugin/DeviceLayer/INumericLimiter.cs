/*
 * Min and Max are settable, with a flag telling whether they were set. The Limit overloads take a
 * long or float with a factor and an offset, and return a bool plus an out value.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface INumericLimiter
    {
        bool ValuesHaveBeenSet { get; }

        double Min { get; set; }

        double Max { get; set; }

        bool Limit(long unlimitedValue, double factor, double offset, out long limitedValue);

        bool Limit(float unlimitedValue, double factor, double offset, out float limitedValue);
    }
}
