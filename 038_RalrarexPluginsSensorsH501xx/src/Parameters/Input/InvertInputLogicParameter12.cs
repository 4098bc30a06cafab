/*
 * Boolean parameter for sub-index 12 of V_InvertInput, built as a decorator around an existing
 * BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InvertInputLogicParameter12 : BooleanParameterDecoratorBase, IInvertInputLogicParameter12
{
    /// <summary>
    /// Passes the wrapped parameter to the base unchanged; this class holds no state.
    /// </summary>
    public InvertInputLogicParameter12(BooleanParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Returns a new builder typed to this class; sub-index 12 must stay distinct from the other
    /// V_InvertInput entries.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new BoolParameterBuilder<InvertInputLogicParameter12>()
            .WithVariableId("V_InvertInput")
            .WithSubIndex(12)
            .WithTitle("Pin 2 (CH15)");
}
