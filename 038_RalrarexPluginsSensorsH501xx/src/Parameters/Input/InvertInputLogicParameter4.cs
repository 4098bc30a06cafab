/*
 * Exposes the inversion flag at sub-index 4 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter4"/>
    public class InvertInputLogicParameter4 : BooleanParameterDecoratorBase, IInvertInputLogicParameter4
    {
        /// <summary>
        /// Hands the wrapped parameter to the base class as is; nothing else is stored here.
        /// </summary>
        public InvertInputLogicParameter4(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 and the title "Pin 2 (CH11)" are independent literals; the generic
            // argument names this class as the type being built.
            return new BoolParameterBuilder<InvertInputLogicParameter4>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(4)
                .WithTitle("Pin 2 (CH11)");
        }
    }
}
