/*
 * Declares a float device temperature parameter. Its builder places the value at sub-index 1 of
 * V_DeviceTemperature and shows it in degrees Celsius with one decimal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IDeviceTemperatureParameter : IFloatParameter
    {
    }

    /// <summary>
    /// Adds no members beyond the constructor and GetBuilder, so reading and writing the value
    /// comes from FloatParameterDecoratorBase.
    /// </summary>
    public class DeviceTemperatureParameter : FloatParameterDecoratorBase, IDeviceTemperatureParameter
    {
        public DeviceTemperatureParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call returns a new builder configured fluently. It sets the variable,
            // sub-index, title, unit, one-decimal format and a 1000 ms update interval.
            return new FloatParameterBuilder<DeviceTemperatureParameter>()
                .WithVariableId("V_DeviceTemperature")
                .WithSubIndex(1)
                .WithTitle("Device temperature")
                .WithUnit(Unit.Celsius)
                .WithNumberFormat(NumberFormat.OneDecimal)
                .WithUpdateIntervalMs(1000);
        }
    }
}
