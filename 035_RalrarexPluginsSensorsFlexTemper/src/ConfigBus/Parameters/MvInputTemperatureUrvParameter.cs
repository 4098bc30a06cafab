/*
 * Declares the float parameter for the upper value of the mV input range. It is a decorator over
 * FloatParameter, with a static builder for its variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class MvInputTemperatureUrvParameter : FloatParameterDecoratorBase, IMvInputTemperatureUrvParameter
    {

        public MvInputTemperatureUrvParameter(FloatParameter parameter) : base(parameter)
        {

        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This id differs from the Ohm upper value only by its "(mV)" suffix. No unit or
            // limits are attached, and the title names the 20 mA point.
            return new FloatParameterBuilder<MvInputTemperatureUrvParameter>()
                .WithVariableId("LookupTableInputValUrv (mV)")
                .WithTitle("Temp. at 20 mA (URV)");
        }
    }
}
