/*
 * Defines the boolean parameter that reports whether wire compensation is in progress. It wraps a
 * BooleanParameter and exposes a static builder for it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class WireCompensationOngoingParameter : BooleanParameterDecoratorBase, IWireCompensationOngoingParameter
    {
        public WireCompensationOngoingParameter(BooleanParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Each call yields a new builder keyed to Compensate2WOnGoing that sets only a title.
        /// Unlike the float builders, no unit or number format is applied to this flag.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new BoolParameterBuilder<WireCompensationOngoingParameter>()
                .WithVariableId("Compensate2WOnGoing")
                .WithTitle("Wire compensation is ongoing");
    }
}
