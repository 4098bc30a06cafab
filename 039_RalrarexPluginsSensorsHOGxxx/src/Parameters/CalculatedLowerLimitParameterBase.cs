/*
 * Computes the range allowed for a switch's lower speed limit. The constructor hands
 * CalcLimiterFunc to the wrapped calculated parameter, which calls it with the source parameters.
 * The function takes the first nonzero speed 1 to 3 upper limit among them and builds a limiter
 * bounded by it.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

/// <summary>
/// The range of a switch's lower speed limit, the mirror of CalculatedUpperLimitParameterBase:
/// below the switch's upper limit, and never within -2..2.
/// </summary>
public class CalculatedLowerLimitParameterBase : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    private readonly NumericLimiter _baseLowerLimiter = new NumericLimiter(-6000, -2);
    private readonly NumericLimiter _baseUpperLimiter = new NumericLimiter(2, 6000);

    public CalculatedLowerLimitParameterBase(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sourceParameters)
    {
        float upperSpeedLimit = 0;
        foreach (var parameter in sourceParameters)
        {
            upperSpeedLimit = parameter switch
            {
                Speed1UpperLimitParameter s1 => s1.Value,
                Speed2UpperLimitParameter s2 => s2.Value,
                Speed3UpperLimitParameter s3 => s3.Value,
                _ => upperSpeedLimit
            };

            // The scan stops at the first nonzero upper limit; if every one is zero, or none is
            // present, the value stays 0.
            if (upperSpeedLimit != 0)
                break;
        }

        // A negative upper limit, e.g. -100, gives the single range -6000..-100.
        if (upperSpeedLimit < 0)
            return new NumericLimiter(_baseLowerLimiter.Min, upperSpeedLimit);

        // Otherwise, e.g. with an upper limit of 500, the value may lie in -6000..-2 or in 2..500.
        var upperLimiter = new NumericLimiter(_baseUpperLimiter.Min, upperSpeedLimit);
        return new NumericMultiLimiter(new List<NumericLimiter>()
        {
            _baseLowerLimiter,
            upperLimiter
        });
    }
}
