/*
 * Exposes the inversion flag at sub-index 16 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter16"/>
    public class InvertInputLogicParameter16 : BooleanParameterDecoratorBase, IInvertInputLogicParameter16
    {
        /// <summary>
        /// Passes the wrapped parameter to the base class as is; nothing else is stored.
        /// </summary>
        public InvertInputLogicParameter16(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index and title are set separately, so nothing derives "Pin 2 (CH17)" from 16,
            // and a change to one leaves the other as it is.
            return new BoolParameterBuilder<InvertInputLogicParameter16>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(16)
                .WithTitle("Pin 2 (CH17)");
        }
    }
}
