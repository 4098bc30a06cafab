/*
 * Defines output-setting parameters for a sensor plugin. Each class wraps the LongParameter handed
 * to its constructor. Each concrete class has a static GetBuilder that sets up a
 * LongParameterBuilder with a variable id, a sub-index, a title, and either a unit or a table of
 * overwriting states. That table maps raw device values to enum states. Abstract bases hold enums
 * and state tables that derived parameters share, and several parameters read different
 * sub-indexes of one variable.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class Output2StartupHoldStateParameter : OutputStartupHoldStateParameterBase,
    IOutput2StartupHoldStateParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // This class declares no CreateStates, so the call resolves to a static method inherited
        // through its base class.
        return new LongParameterBuilder<Output2StartupHoldStateParameter>()
            .WithVariableId("V_InputOutputStartupSettings")
            .WithSubIndex(12)
            .WithTitle("Startup state")
            .WithOverwritingStates(CreateStates());
    }

    public Output2StartupHoldStateParameter(LongParameter parameter) : base(parameter)
    {
    }
}

public class Output2StartupTestTimeParameter : OutputTimeParameterBase,
    IOutput2StartupTestTimeParameter
{
    public Output2StartupTestTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 13 of the same startup-settings variable that holds the hold state at
        // sub-index 12. Its time is given in seconds.
        return new LongParameterBuilder<Output2StartupTestTimeParameter>()
            .WithVariableId("V_InputOutputStartupSettings")
            .WithSubIndex(13)
            .WithTitle("Test time")
            .WithUnit(Unit.Second);
    }
}

public class OutputCircuitParameter : LongParameterDecoratorBase, IOutputCircuitParameter
{
    public enum States
    {
        [Description("Push-Pull (HTL)")]
        PushPull = 0,
        [Description("TTL")]
        TTL = 1,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<OutputCircuitParameter>()
            .WithVariableId("V_DIDOSettings")
            .WithSubIndex(1)
            .WithTitle("Circuit")
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, OutputCircuitParameter.States.PushPull),
                new DeviceState(5, OutputCircuitParameter.States.TTL)
            });
    }

    public OutputCircuitParameter(LongParameter parameter) : base(parameter)
    {
    }
}

public class OutputDebounceTimeParameter : OutputTimeParameterBase, IOutputDebounceTimeParameter
{

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Shares V_DIDOSettings with the circuit parameter at sub-index 1. It is measured in
        // milliseconds, where the startup test time uses seconds.
        return new LongParameterBuilder<OutputDebounceTimeParameter>()
            .WithVariableId("V_DIDOSettings")
            .WithSubIndex(4)
            .WithTitle("Debounce time")
            .WithUnit(Unit.Millisecond);
    }

    public OutputDebounceTimeParameter(LongParameter parameter) : base(parameter)
    {
    }
}

/// <summary>
/// Declares no builder, so derived classes must supply the variable id, sub-index and any state
/// table.
/// </summary>
public abstract class OutputFunctionParameterBase : LongParameterDecoratorBase, IOutputFunctionParameter
{
    public enum States
    {
        [Description("Encoder channel A")]
        EncoderSquareChannelA = 0,
        [Description("Encoder channel B")]
        EncoderSquareChannelB = 1,
        [Description("Encoder channel R")]
        RState = 2,
        [Description("SSC 1 state (speed monitor)")]
        Ssc1State = 3,
        [Description("SSC 2 state (direction monitor)")]
        Ssc2State = 4,
        [Description("SSC 3 state (standstill monitor)")]
        Ssc3State = 5,
        [Description("AL state (alarm monitor)")]
        AlState = 6,
        [Description("Q state (quality monitor)")]
        QState = 7,
        [Description("CM state (condition monitor)")]
        CmState = 8,
        [Description("A state")]
        AState = 9
    }

    protected OutputFunctionParameterBase(LongParameter parameter) : base(parameter)
    {
    }
}

public abstract class OutputModeParameterBase : LongParameterDecoratorBase, IOutputModeParameter
{
    public enum States
    {
        [Description("Direct")]
        Direct = 0,
        [Description("Inverted")]
        Inverted = 1,
    }

    /// <summary>
    /// Device values are offset by one from the enum: raw 1 appears as Direct (0) and raw 2 as
    /// Inverted (1). A new list is built on each call, and derived builders can pass it to
    /// WithOverwritingStates.
    /// </summary>
    protected static IEnumerable<DeviceState> CreateStates()
    {
        return new List<DeviceState>(2)
        {
            new DeviceState(1, OutputModeParameterBase.States.Direct),
            new DeviceState(2, OutputModeParameterBase.States.Inverted),
        };
    }

    protected OutputModeParameterBase(LongParameter parameter) : base(parameter)
    {
    }
}
