/*
 * Describes the pulse-duration mode setting for SSC4 devices as a long-valued parameter, and
 * supplies a static builder that carries its device identifier, sub-index and named states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration;

public class Ssc4PulseDurationModeParameter : SscPulseDurationModeParameterBase, ISsc4PulseDurationModeParameter
{
    public Ssc4PulseDurationModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder is generic over this class, so it is tied to this parameter type; the Id and
        // SubIndex values set here fix which device field is addressed.
        var builder = new LongParameterBuilder<Ssc4PulseDurationModeParameter>
        {
            Id = "V_SSC_MinPulseDuration",
            SubIndex = 33,
        };
        // Registers three overwriting states, numbered 1 to 3, for both pulses, positive pulse
        // only and negative pulse only.
        builder.WithOverwritingStates(new List<Parameters.States.DeviceState>
        {
            new(1, States.BothPulses, null),
            new(2, States.PositivePulse, null),
            new(3, States.NegativePulse, null),
        });
        return builder;
    }
}
