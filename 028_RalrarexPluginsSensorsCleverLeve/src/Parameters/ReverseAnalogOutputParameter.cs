/*
 * Wraps a long parameter as a reverse analog output switch. It maps raw device values onto an
 * Enabled/Disabled enum and reports whether the Enabled state is active.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class ReverseAnalogOutputParameter : LongParameterDecoratorBase, IReverseAnalogOutputParameter
    {
        /// <summary>
        /// Declaration order does not match the device values: Enabled comes first here but is raw
        /// 2 in the builder, and Disabled is raw 1.
        /// </summary>
        public enum States { Enabled, Disabled }

        public ReverseAnalogOutputParameter(LongParameter parameter) : base(parameter)
        {
        }

        public bool IsEnabled() => IsStateActive(States.Enabled);

        /// <summary>
        /// Reads sub-index 1 of V_Analog_Output. A raw value of 2 is the Enabled state that
        /// IsEnabled checks, and a raw value of 1 is Disabled.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new LongParameterBuilder<ReverseAnalogOutputParameter>()
                .WithVariableId("V_Analog_Output")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                    {
                        new DeviceState(1, States.Disabled),
                        new DeviceState(2, States.Enabled),
                    });
    }
}
