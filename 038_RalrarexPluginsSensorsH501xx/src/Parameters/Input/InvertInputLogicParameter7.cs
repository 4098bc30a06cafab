/*
 * Exposes the inversion flag at sub-index 7 of V_InvertInput as its own boolean parameter type by
 * wrapping a BooleanParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input
{
    ///<inheritdoc cref="IInvertInputLogicParameter7"/>
    public class InvertInputLogicParameter7 : BooleanParameterDecoratorBase, IInvertInputLogicParameter7
    {
        /// <summary>
        /// Hands the wrapped parameter straight to the base class; this class stores nothing else.
        /// </summary>
        public InvertInputLogicParameter7(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Static and starting a fresh builder per call; the generic argument ties the result
            // to this class and sub-index 7 selects the entry.
            return new BoolParameterBuilder<InvertInputLogicParameter7>()
                .WithVariableId("V_InvertInput")
                .WithSubIndex(7)
                .WithTitle("Pin 4 (CH03)");
        }
    }
}
