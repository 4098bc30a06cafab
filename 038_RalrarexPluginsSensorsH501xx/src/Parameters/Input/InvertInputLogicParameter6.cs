/*
 * Exposes the inversion flag at sub-index 6 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter6"/>
    public class InvertInputLogicParameter6 : BooleanParameterDecoratorBase, IInvertInputLogicParameter6
    {
        /// <summary>
        /// Forwards the wrapped parameter to the base class as is; no extra fields are kept.
        /// </summary>
        public InvertInputLogicParameter6(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The title "Pin 2 (CH12)" is not computed from sub-index 6, so editing either one
            // leaves the other unchanged.
            return new BoolParameterBuilder<InvertInputLogicParameter6>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(6)
                .WithTitle("Pin 2 (CH12)");
        }
    }
}
