/*
 * Boolean parameter for sub-index 14 of V_InvertInput, built as a decorator around an existing
 * BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InvertInputLogicParameter14 : BooleanParameterDecoratorBase, IInvertInputLogicParameter14
{
    /// <summary>
    /// Hands the wrapped parameter to the base unchanged; nothing else is stored here.
    /// </summary>
    public InvertInputLogicParameter14(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Returns a new builder typed to this class; sub-index 14 separates it from the other entries
    /// under the same variable id.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new BoolParameterBuilder<InvertInputLogicParameter14>()
            .WithVariableId("V_InvertInput")
            .WithSubIndex(14)
            .WithTitle("Pin 2 (CH16)");
}
