/*
 * Exposes the inversion flag at sub-index 9 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter9"/>
    public class InvertInputLogicParameter9 : BooleanParameterDecoratorBase, IInvertInputLogicParameter9
    {
        /// <summary>
        /// Forwards the wrapped parameter to the base class as is; the class keeps no fields of its
        /// own.
        /// </summary>
        public InvertInputLogicParameter9(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call starts a new builder bound to sub-index 9; the title "Pin 4 (CH04)" is a
            // separate literal, not derived from that index.
            return new BoolParameterBuilder<InvertInputLogicParameter9>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(9)
                .WithTitle("Pin 4 (CH04)");
        }
    }
}
