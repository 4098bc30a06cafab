/*
 * Maps the SSC1 hysteresis width to a float value through FloatParameterBuilder and
 * FloatParameterDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis
{
    public class Ssc1HysteresisWidthFloatParameter : FloatParameterDecoratorBase, ISsc1HysteresisWidthFloatParameter
    {
        public Ssc1HysteresisWidthFloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Uses the same variable, sub-index 1 and title as Ssc1HysteresisWidthParameter, so the
        /// only difference is the value type, float here against long there.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<Ssc1HysteresisWidthFloatParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(1)
            .WithTitle("Width");
    }
}
