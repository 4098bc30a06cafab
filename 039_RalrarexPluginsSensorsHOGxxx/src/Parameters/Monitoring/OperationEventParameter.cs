/*
 * Exposes the operation-time event switch as a long-valued parameter whose on/off labels come from
 * the nested enum passed to WithStates, while GetBuilder holds the variable id and the title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    public class OperationEventParameter : LongParameterDecoratorBase, IOperationEventParameter
    {
        /// <summary>
        /// Explicit values keep Off at 0 and On at 1 whatever the declaration order, and each
        /// Description attribute supplies that member's display text.
        /// </summary>
        public enum States
        {
            [Description("On")]
            On = 1,
            [Description("Off")]
            Off = 0
        }

        public OperationEventParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<OperationEventParameter>()
                .WithVariableId("SDL_DID_OPERATION_TIME_EVENT_ENABLED")
                .WithTitle("Operation events")
                .WithStates<States>();
        }
    }
}
