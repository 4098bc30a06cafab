/*
 * Exposes the inversion flag at sub-index 3 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter3"/>
    public class InvertInputLogicParameter3 : BooleanParameterDecoratorBase, IInvertInputLogicParameter3
    {
        /// <summary>
        /// Forwards the wrapped parameter to the base class unchanged; this class adds no fields.
        /// </summary>
        public InvertInputLogicParameter3(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Static, so the description is available without an instance; each call starts a
            // fresh builder set to sub-index 3 and titled "Pin 4 (CH01)".
            return new BoolParameterBuilder<InvertInputLogicParameter3>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(3)
                .WithTitle("Pin 4 (CH01)");
        }
    }
}
