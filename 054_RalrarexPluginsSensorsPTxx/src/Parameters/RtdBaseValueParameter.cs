/*
 * Wraps a long parameter as the RTD base value parameter, with behaviour coming from
 * LongParameterDecoratorBase. The static GetBuilder hands out a builder typed to this class and
 * tagged with the variable id "RTD Base Value".
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters
{
    public class RtdBaseValueParameter : LongParameterDecoratorBase, IRtdBaseValueParameter
    {
        public RtdBaseValueParameter(LongParameter parameter)
            : base(parameter)
        {}

        /// <summary>
        /// Each call creates a new builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new LongParameterBuilder<RtdBaseValueParameter>()
                .WithVariableId("RTD Base Value");
    }
}
