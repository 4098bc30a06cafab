/*
 * Defines the cable resistance parameter on variable "Res2Wire". It is titled "Cable resistance"
 * and displayed in ohms with the general number format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class CableResistanceParameter : LongParameterDecoratorBase
    {
        public CableResistanceParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<CableResistanceParameter>()
                .WithVariableId("Res2Wire")
                .WithTitle("Cable resistance")
                .WithUnit(Unit.Ohm)
                .WithMinLimit(0)
                .WithMaxLimit(30)
                .WithNumberFormat(NumberFormat.General);
        }
    }
}
