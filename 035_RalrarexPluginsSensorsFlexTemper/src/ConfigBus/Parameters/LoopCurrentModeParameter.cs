/*
 * Declares the loop current mode as a long parameter whose allowed values come from a States type.
 * It wraps a LongParameter and is built through a static builder.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    /// <summary>
    /// Its interface comes from the common Flex namespace, not from this plugin's Interfaces
    /// namespace.
    /// </summary>
    public class LoopCurrentModeParameter : LongParameterDecoratorBase, ILoopCurrentModeParameter
    {
        public LoopCurrentModeParameter(LongParameter parameter) : base(parameter)
        {
        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<LoopCurrentModeParameter>()
                .WithVariableId("LoopCurrentModeEnabled")
                .WithTitle("Loop current mode")
                .WithStates<States>();
        }
    }
}
