/*
 * Computes the allowed range for a minimum-temperature setting and mirrors the maximum-temperature
 * limiter. The lower bound is fixed at -1000. The upper bound is the current maximum temperature
 * when that source is present, or 1000 otherwise. Both bounds pass through the temperature unit's
 * factor and offset, and the constructor registers the calculation on the wrapped calculated
 * parameter.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public class CalculatedMinTemperatureLimitParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    private const float BaseUpperLimiter = 1000.0f;
    private const float BaseLowerLimiter = -1000.0f;

    public CalculatedMinTemperatureLimitParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sourceParameters)
    {
        var temperatureUnitParameter = GetSourceParameter<TemperatureUnitParameter>();
        var factor = temperatureUnitParameter?.Factor ?? 0;

        var offset = temperatureUnitParameter?.Offset ?? 0;

        // Example: a maximum of 50 with factor 1.8 and offset 32 gives an upper bound of 122 and a
        // lower bound of -1768.
        var maxTemperature = HasSourceParameter<MaxTemperatureParameter>() ? GetSourceParameter<MaxTemperatureParameter>().Value : BaseUpperLimiter;

        // base_temperature * factor + offset
        return new NumericLimiter(
            BaseLowerLimiter * factor + offset,
            maxTemperature * factor + offset);
    }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<CalculatedMinTemperatureLimitParameter>();
}
