/*
 * Defines the reference mode setting as a long parameter at sub-index 1 of V_ReferenceOutput.
 * Sub-indices 2 and 3 of the same variable hold the reference length and signal priority classes.
 * The static builder supplies the title, the address and a table of three states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Reference Mode
/// </summary>
public class ReferenceModeParameter(
    LongParameter parameter)
    : LongParameterDecoratorBase(parameter)
    , IReferenceModeParameter
{
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<ReferenceModeParameter>()
            .WithTitle("Mode")
            .WithVariableId("V_ReferenceOutput")
            .WithSubIndex(1)
            .WithOverwritingStates(
                new DeviceState(0, States.NoRefSignal),
                new DeviceState(1, States.ZeroPulse),
                new DeviceState(2, States.IndexPulse));

    /// <summary>
    /// Each member's number equals the raw value that GetBuilder pairs it with, so raw 2 maps to
    /// IndexPulse. The Description attribute holds each member's label text.
    /// </summary>
    public enum States
    {
        [Description("No reference signal")] NoRefSignal = 0,

        [Description("Zero-pulse")] ZeroPulse = 1,

        [Description("Index-pulse (synthesized)")]
        IndexPulse = 2
    }
}
