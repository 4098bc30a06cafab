/*
 * Shared limiter logic for the calculated speed upper-limit parameters, driven by whichever speed
 * lower-limit parameter is among the sources. A positive lower limit gives a single range from
 * that limit up to 6000. Otherwise the result is two ranges, 2 to 6000 and the lower limit to -2.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public class CalculatedUpperLimitParameterBase : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    private readonly NumericLimiter _baseLowerLimiter = new NumericLimiter(-6000, -2);
    private readonly NumericLimiter _baseUpperLimiter = new NumericLimiter(2, 6000);

    public CalculatedUpperLimitParameterBase(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sourceParameters)
    {
        float lowerSpeedLimit = 0;

        foreach (var parameter in sourceParameters)
        {
            lowerSpeedLimit = parameter switch
            {
                Speed1LowerLimitParameter s1 => s1.Value,
                Speed2LowerLimitParameter s2 => s2.Value,
                Speed3LowerLimitParameter s3 => s3.Value,
                _ => lowerSpeedLimit
            };

            // Parameters of other types leave the value unchanged. The first non-zero value ends
            // the scan, so the order of the sources decides which speed limit is used.
            if (lowerSpeedLimit != 0)
                break;
        }

        // If the Lower Limit is more than 0, we use NumericLimiter
        if (lowerSpeedLimit > 0)
            return new NumericLimiter(lowerSpeedLimit, _baseUpperLimiter.Max);

        // Example: a lower limit of -50 allows -50 to -2 or 2 to 6000, while a lower limit of 100
        // gives 100 to 6000.
        var lowerLimiter = new NumericLimiter(lowerSpeedLimit, _baseLowerLimiter.Max);
        return new NumericMultiLimiter(new List<NumericLimiter>()
        {
            _baseUpperLimiter,
            lowerLimiter
        });
    }
}
