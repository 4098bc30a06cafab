using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// Base for the SIO function selection as a long with states, beside the older state parameter of
/// Parameter.InputOutput.Sios. The device values of the states come from the device model.
/// </summary>
public abstract class SioFunctionSelectionParameterBase(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISioFunctionSelectionParameter
{
    public bool IsSsc1Active() => IsStateActive(States.SswitchingOutput1);

    public bool IsSsc2Active() => IsStateActive(States.SswitchingOutput2);

    public bool IsQualityBitActive() => IsStateActive(States.SqualityBit);

    public bool IsAlarmBitActive() => IsStateActive(States.Dalarm);

    public enum States
    {
        Standard,
        External,
        Inactive,
        [Description("Teach pin")]
        TeachPin,
        [Description("Switching output 1")]
        SswitchingOutput1,
        [Description("Switching output 2")]
        SswitchingOutput2,
        [Description("Alarm")]
        Dalarm,
        [Description("Quality bit")]
        SqualityBit,
        [Description("Teach-In offset/tare")]
        TeachInOffsetTare,
        [Description("Memory reset")]
        MemoryReset,
        [Description("Sample & hold")]
        SampleAndHold,
        [Description("Teach-In sensitivity")]
        TeachInSensitivity
    }
}
