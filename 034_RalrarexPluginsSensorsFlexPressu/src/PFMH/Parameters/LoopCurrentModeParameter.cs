/*
 * Wraps the long device variable "Loop Current Signaling Mode" as the loop current mode, titled
 * "Loop current mode". It implements ILoopCurrentModeParameter and limits values to named states.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class LoopCurrentModeParameter : LongParameterDecoratorBase, ILoopCurrentModeParameter
    {
        public LoopCurrentModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            // States is not declared in this class, unlike the nested enums of
            // MeasurementTypeParameter and OilFillingParameter. The name resolves to a type from
            // an imported or enclosing namespace, and that type's members define the named values.
            return new LongParameterBuilder<LoopCurrentModeParameter>()
                .WithVariableId("Loop Current Signaling Mode")
                .WithTitle("Loop current mode")
                .WithStates<States>();
        }
    }
}
