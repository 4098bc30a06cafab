/*
 * Defines the float parameter for the temperature at the 4 mA end of the output range. It is a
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
    public class TemperatureLrvParameter : FloatParameterDecoratorBase, ITemperatureLrvParameter
    {
        public TemperatureLrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Each call returns a new builder keyed to the TcOutputValLrv variable. No unit is
        /// attached, only the DynamicFourDecimal format, and the generic argument ties the builder
        /// to this class.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new FloatParameterBuilder<TemperatureLrvParameter>()
                .WithVariableId("TcOutputValLrv")
                .WithTitle("Temp. at 4 mA (LRV)")
                .WithNumberFormat(NumberFormat.DynamicFourDecimal);
    }
}
