/*
 * Boolean parameter for sub-index 1 of V_InvertInput, built as a decorator around an existing
 * BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InvertInputLogicParameter1 : BooleanParameterDecoratorBase, IInvertInputLogicParameter1
{
    /// <summary>
    /// Forwards the wrapped parameter to the decorator base and adds no fields.
    /// </summary>
    public InvertInputLogicParameter1(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Each call makes a new builder; sibling classes reuse V_InvertInput and differ only in
    /// sub-index and title, so sub-index 1 must stay unique.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new BoolParameterBuilder<InvertInputLogicParameter1>()
            .WithVariableId("V_InvertInput")
            .WithSubIndex(1)
            .WithTitle("Pin 4 (CH00)");
}
