/*
 * Exposes the inversion flag at sub-index 2 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter2"/>
    public class InvertInputLogicParameter2 : BooleanParameterDecoratorBase, IInvertInputLogicParameter2
    {
        /// <summary>
        /// Passes the wrapped parameter straight to the base class; no extra state is kept.
        /// </summary>
        public InvertInputLogicParameter2(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // V_InvertInput is shared with the other input classes here, and only the sub-index,
            // 2, tells this one apart, so it must stay distinct.
            return new BoolParameterBuilder<InvertInputLogicParameter2>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(2)
                .WithTitle("Pin 2 (CH10)");
        }
    }
}
