/*
 * Declares the float parameter for the lower value of the mV input range. It wraps a
 * FloatParameter and provides a static builder that sets its variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class MvInputTemperatureLrvParameter : FloatParameterDecoratorBase, IMvInputTemperatureLrvParameter
    {

        public MvInputTemperatureLrvParameter(FloatParameter parameter) : base(parameter)
        {

        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the Ohm upper value, no unit or limits are set here. The title names the 4 mA
            // point, while the id keeps the "(mV)" suffix.
            return new FloatParameterBuilder<MvInputTemperatureLrvParameter>()
                .WithVariableId("LookupTableInputValLrv (mV)")
                .WithTitle("Temp. at 4 mA (LRV)");
        }
    }
}
