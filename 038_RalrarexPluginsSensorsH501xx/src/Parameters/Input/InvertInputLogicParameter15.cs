/*
 * Boolean parameter for sub-index 15 of V_InvertInput, built as a decorator around an existing
 * BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InvertInputLogicParameter15 : BooleanParameterDecoratorBase, IInvertInputLogicParameter15
{
    /// <summary>
    /// Passes the wrapped parameter straight to the base; this class holds no state of its own.
    /// </summary>
    public InvertInputLogicParameter15(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Each call makes a new builder; sub-index 15 and the title are the only settings that differ
    /// from sibling V_InvertInput entries.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new BoolParameterBuilder<InvertInputLogicParameter15>()
            .WithVariableId("V_InvertInput")
            .WithSubIndex(15)
            .WithTitle("Pin 4 (CH07)");
}
