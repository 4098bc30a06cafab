using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis
{
    /// <summary>
    /// Floating-point form of the SSC2 hysteresis width.
    /// </summary>
    public class Ssc2HysteresisWidthFloatParameter : FloatParameterDecoratorBase, ISsc2HysteresisWidthFloatParameter
    {
        public Ssc2HysteresisWidthFloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 11 is the same one that Ssc2HysteresisWidthParameter reads as a long.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<Ssc2HysteresisWidthFloatParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(11)
            .WithTitle("Width");
    }
}
