/*
 * Models the Q2 function setting as a long parameter bound to V_Q2_Config, with eight named
 * states. The builder pairs each state with a literal raw value, and the enum members themselves
 * are numbered 0 to 7 in sequence.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the Q2 function parameter.
/// </summary>
public interface IQ2Parameter : ILongParameter
{
}

/// <summary>
/// Wraps an existing LongParameter without adding members; implementing the empty interface gives
/// this parameter its own type.
/// </summary>
public class Q2Parameter(LongParameter parameter) :
    LongParameterDecoratorBase(parameter),
    IQ2Parameter {
    /// <summary>
    /// The raw values form groups by their high byte. 0x00 is Disabled, 0x01 holds the three output
    /// variants, 0x02 holds the two remote-set variants and 0x03 holds the two remote-lock
    /// variants. The low byte picks the variant within each group, so 0x0201 maps to RemoteSetLow.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Q2Parameter>()
            .WithVariableId("V_Q2_Config")
            .WithTitle("Q2 function")
            .WithState(0x0000L,   States.Disabled)
            .WithState(0x0100L,    States.OutputSource)
            .WithState(0x0101L,   States.OutputSink)
            .WithState(0x0102L, States.OutputPushPull)
            .WithState(0x0200L,    States.RemoteSetHigh)
            .WithState(0x0201L,   States.RemoteSetLow)
            .WithState(0x0300L, States.RemoteLockHigh)
            .WithState(0x0301L,   States.RemoteLockLow)
            ;

    /// <summary>
    /// These sequential numbers are independent of the raw values above. For example, RemoteSetLow
    /// is 5 here but is registered as 0x0201, so reordering the enum leaves the registered values
    /// unchanged.
    /// </summary>
    public enum States {
        [Description("Disabled")]            Disabled        = (int)0L,
        [Description("Output - PNP - source")]     OutputSource    = (int)1L,
        [Description("Output - NPN - sink")]   OutputSink      = (int)2L,
        [Description("Output - push / pull")] OutputPushPull = (int)3L,
        [Description("Remote set - active high")]      RemoteSetHigh   = (int)4L,
        [Description("Remote set - active low")]     RemoteSetLow    = (int)5L,
        [Description("Remote lock - active high")]   RemoteLockHigh  = (int)6L,
        [Description("Remote lock - active low")]    RemoteLockLow   = (int)7L
    }
}
