/*
 * Decorates a StateParameter rather than a long one and offers Internal or External as the
 * temperature mode held in sub-index 1 of V_TemperatureSettings. The constructor only hands the
 * wrapped parameter to its decorator base.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class TemperatureModeParameter : StateParameterDecoratorBase,
        ITemperatureModeParameter
    {
        public TemperatureModeParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// These members label the device states added in GetBuilder; their raw values are given
        /// there explicitly.
        /// </summary>
        public enum States
        {
            Internal,
            External
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new StateParameterBuilder<TemperatureModeParameter>
            {
                Id = "V_TemperatureSettings",
                SubIndex = 1
            };

            // The states are added to the builder's States list after construction, mapping raw 0
            // to Internal and raw 1 to External. Other parameters here pass such lists through
            // WithOverwritingStates instead.
            builder.States.AddRange(new List<DeviceState>
            {
                new DeviceState(0, States.Internal),
                new DeviceState(1, States.External)
            });

            return builder;
        }
    }
}
