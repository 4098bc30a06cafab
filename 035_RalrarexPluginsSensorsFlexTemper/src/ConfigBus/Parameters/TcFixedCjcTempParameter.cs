/*
 * Defines the fixed cold junction compensation temperature as a float parameter that wraps a
 * FloatParameter through the decorator base. Its static builder gives it the variable id
 * TC_fixedCJC_temp and a -50 to 150 range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class TcFixedCjcTempParameter : FloatParameterDecoratorBase, ITcFixedCjcTempParameter
    {
        public TcFixedCjcTempParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No unit is set here, unlike the sensor offset parameter, so the value carries none
            // from this builder.
            return new FloatParameterBuilder<TcFixedCjcTempParameter>()
                .WithVariableId("TC_fixedCJC_temp")
                .WithTitle("Fixed CJC temperature")
                .WithMaxLimit(150)
                .WithMinLimit(-50);
        }
    }
}
