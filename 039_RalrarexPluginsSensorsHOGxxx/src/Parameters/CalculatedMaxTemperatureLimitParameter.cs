/*
 * Computes the allowed range for a maximum-temperature setting, expressed in the unit chosen by
 * the temperature unit parameter. The constructor hands CalcLimiterFunc to the wrapped calculated
 * parameter, which calls it to get a new limiter. The lower bound follows the current minimum
 * temperature when that source is present, so the maximum cannot be set below the minimum.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public class CalculatedMaxTemperatureLimitParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    private const float BaseUpperLimiter = 1000.0f;
    private const float BaseLowerLimiter = -1000.0f;

    public CalculatedMaxTemperatureLimitParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sourceParameters)
    {
        var temperatureUnitParameter = GetSourceParameter<TemperatureUnitParameter>();
        // Without a unit parameter, factor and offset both fall back to 0, so both bounds become
        // 0. Example: factor 1.8, offset 32 and minimum 20 give a range of 68 to 1832.
        var factor = temperatureUnitParameter?.Factor ?? 0;

        var offset = temperatureUnitParameter?.Offset ?? 0;

        // base_temperature * factor + offset
        return new NumericLimiter(
            (HasSourceParameter<MinTemperatureParameter>() ? GetSourceParameter<MinTemperatureParameter>().Value : BaseLowerLimiter) * factor + offset,
            BaseUpperLimiter * factor + offset);
    }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<CalculatedMaxTemperatureLimitParameter>();
}
