/*
 * Ssc4 counterpart of the pulse duration mode, on sub-index 33 of V_SSC_MinPulseDuration.
 * Sub-index 32 of that same variable carries the Ssc4 pulse duration itself.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc4
{
    public class Ssc4PulseDurationModeParameter : SscPulseDurationModeParameterBase, ISsc4PulseDurationModeParameter
    {
        public Ssc4PulseDurationModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sets Id and SubIndex through an object initializer and passes all three states in one
        /// WithOverwritingStates call. It applies the same shift as Ssc3: raw 1, 2 and 3 become
        /// enum 0, 1 and 2.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new LongParameterBuilder<Ssc4PulseDurationModeParameter>
            {
                Id = "V_SSC_MinPulseDuration",
                SubIndex = 33
            };

            builder.WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(1, States.BothPulses),
                new DeviceState(2, States.PositivePulse),
                new DeviceState(3, States.NegativePulse)
            });

            return builder;
        }
    }
}
