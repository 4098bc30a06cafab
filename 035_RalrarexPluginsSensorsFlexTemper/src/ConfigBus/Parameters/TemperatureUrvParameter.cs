/*
 * Defines the float parameter for the temperature at the 20 mA end of the output range. It is a
 * decorator around a FloatParameter, plus a static builder that describes how the parameter is
 * identified and shown.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class TemperatureUrvParameter : FloatParameterDecoratorBase, ITemperatureUrvParameter
    {
        public TemperatureUrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Each call returns a new builder keyed to TcOutputValUrv. Like the 4 mA counterpart, it
        /// sets no unit and uses the DynamicFourDecimal format, so both end points display alike.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new FloatParameterBuilder<TemperatureUrvParameter>()
                .WithVariableId("TcOutputValUrv")
                .WithTitle("Temp. at 20 mA (URV)")
                .WithNumberFormat(NumberFormat.DynamicFourDecimal);
    }
}
