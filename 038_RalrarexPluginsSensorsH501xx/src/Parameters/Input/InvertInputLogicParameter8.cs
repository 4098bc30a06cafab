/*
 * Exposes the inversion flag at sub-index 8 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter8"/>
    public class InvertInputLogicParameter8 : BooleanParameterDecoratorBase, IInvertInputLogicParameter8
    {
        /// <summary>
        /// Passes the wrapped parameter to the base class unchanged; no state is added.
        /// </summary>
        public InvertInputLogicParameter8(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 8 is what separates this parameter from the others sharing V_InvertInput;
            // its title "Pin 2 (CH13)" is set independently.
            return new BoolParameterBuilder<InvertInputLogicParameter8>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(8)
                .WithTitle("Pin 2 (CH13)");
        }
    }
}
