/*
 * Describes output 2's function as sub-index 12 of V_InputOutputSettings and supplies its own list
 * of selectable states. CreateStates hides the base version, so the builder attaches this output's
 * four pairs of raw value and state.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <inheritdoc cref="IOutput2FunctionParameter"/>
public class Output2FunctionParameter :
    OutputFunctionParameterBase,
    IOutput2FunctionParameter
{
    /// <inheritdoc cref="Output2FunctionParameter"/>
    public Output2FunctionParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <inheritdoc cref="GetBuilder()"/>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Here CreateStates binds to the new static method declared below, not the base one.
        return new LongParameterBuilder<Output2FunctionParameter>()
            .WithVariableId("V_InputOutputSettings")
            .WithSubIndex(12)
            .WithTitle("Function")
            .WithOverwritingStates(CreateStates());
    }

    /// <inheritdoc cref="OutputFunctionParameterBase.CreateStates"/>
    public new static IEnumerable<DeviceState> CreateStates()
    {
        // Each DeviceState pairs the raw long the device stores with a States entry. For example,
        // 61 maps to EncoderSquareChannelB, and 100, 200 and 300 map to Ssc1State through
        // Ssc3State. A fresh list is built on every call.
        return new List<DeviceState>
        {
            new(61L,
                States.EncoderSquareChannelB),
            new(100L,
                States.Ssc1State),
            new(200L,
                States.Ssc2State),
            new(300L,
                States.Ssc3State)
        };
    }
}
