/*
 * Boolean parameter for sub-index 11 of V_InvertInput, built as a decorator around an existing
 * BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InvertInputLogicParameter11 : BooleanParameterDecoratorBase, IInvertInputLogicParameter11
{
    /// <summary>
    /// Forwards the wrapped parameter to the decorator base and adds no fields.
    /// </summary>
    public InvertInputLogicParameter11(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Each call makes a new builder; only sub-index 11 and the title separate it from sibling
    /// entries under V_InvertInput.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new BoolParameterBuilder<InvertInputLogicParameter11>()
            .WithVariableId("V_InvertInput")
            .WithSubIndex(11)
            .WithTitle("Pin 4 (CH05)");
}
