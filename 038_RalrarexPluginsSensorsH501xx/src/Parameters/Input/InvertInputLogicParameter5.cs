/*
 * Exposes the inversion flag at sub-index 5 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter5"/>
    public class InvertInputLogicParameter5 : BooleanParameterDecoratorBase, IInvertInputLogicParameter5
    {
        /// <summary>
        /// Passes the wrapped parameter to the base class unchanged; the class carries no state.
        /// </summary>
        public InvertInputLogicParameter5(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call starts a new builder; since the variable id is shared, sub-index 5 alone
            // separates this parameter from its siblings.
            return new BoolParameterBuilder<InvertInputLogicParameter5>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(5)
                .WithTitle("Pin 4 (CH02)");
        }
    }
}
