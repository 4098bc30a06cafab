using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis
{
    /// <summary>
    /// Floating-point form of the SSC2 hysteresis width (the sub-index Ssc2HysteresisWidthParameter reads as a long).
    /// </summary>
    public class Ssc2HysteresisWidthFloatParameter : FloatParameterDecoratorBase, ISscHysteresisWidthParameter
    {
        public Ssc2HysteresisWidthFloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<Ssc2HysteresisWidthFloatParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(2)
            .WithTitle("Width");
    }
}
