/*
 * Defines the signal priority setting as a long parameter at sub-index 3 of V_ReferenceOutput,
 * beside mode and length at sub-indices 1 and 2. It wraps a LongParameter in the decorator base,
 * and its static builder sets the title, the address and a three-entry state table.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Signal priority
/// </summary>
public class SignalPriorityParameter(
    LongParameter parameter)
    : LongParameterDecoratorBase(parameter)
    , ISignalPriorityParameter
{
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<SignalPriorityParameter>()
            .WithTitle("Signal priority")
            .WithVariableId("V_ReferenceOutput")
            .WithSubIndex(3)
            .WithOverwritingStates(
                new DeviceState(0, States.ABR_LowUntilFirstZeroPulse),
                new DeviceState(1, States.AB_Priority),
                new DeviceState(2, States.R_Priority));

    /// <summary>
    /// Member values 0, 1 and 2 match the raw values that GetBuilder pairs them with, so raw 1 maps
    /// to AB_Priority. The Description text is the label for each state.
    /// </summary>
    public enum States
    {
        [Description("A/B/R low until first zero-pulse passed")]
        ABR_LowUntilFirstZeroPulse = 0,

        [Description("A/B priority")] AB_Priority = 1,
        [Description("R priority")] R_Priority = 2
    }
}
