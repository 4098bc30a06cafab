/*
 * Defines the reference length setting as a long parameter at sub-index 2 of the V_ReferenceOutput
 * variable, by wrapping a LongParameter in the shared decorator base. Its static builder sets the
 * title and address, and maps raw values to named states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class ReferenceLengthParameter(
    LongParameter parameter)
    : LongParameterDecoratorBase(parameter)
    , IReferenceLengthParameter
{
    /// <summary>
    /// Raw 0 is paired with Degree90 and raw 1 with Degree180, so each paired member's number
    /// equals its raw value.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<ReferenceLengthParameter>()
            .WithTitle("Length")
            .WithVariableId("V_ReferenceOutput")
            .WithSubIndex(2)
            .WithOverwritingStates(
                new DeviceState(0, States.Degree90),
                new DeviceState(1, States.Degree180));

    public enum States
    {
        [Description("90°")] Degree90 = 0,

        [Description("180°")] Degree180 = 1,

        [Description("360°")] Degree360 = 2
    }
}
