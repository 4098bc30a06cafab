/*
 * Wraps the raw long device variable "Linearisation table enabled" and uses that same text as
 * variable id and title. No limits are set, and LinearizationTableEnableCalculatedParameter reads
 * and writes it only as 0 or 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class LinearizationTableEnableParameter : LongParameterDecoratorBase
    {
        public LinearizationTableEnableParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<LinearizationTableEnableParameter>().WithVariableId("Linearisation table enabled").WithTitle("Linearisation table enabled");
        }
    }
}
