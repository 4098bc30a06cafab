/*
 * Defines the raw damping parameter on variable "Damping" as an integer percentage.
 * DampingCalculatedParameter reads it to produce the calculated damping value and writes it back
 * when that value is set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class DampingParameter : LongParameterDecoratorBase
    {
        public DampingParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<DampingParameter>()
                .WithVariableId("Damping")
                .WithTitle("Damping")
                .WithUnit(Unit.Percentage)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
