using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax
{
    /// <summary>
    /// Floating-point form of the channel descriptor's upper limit (MdcMaxRangeParameter).
    /// </summary>
    public class MdcMaxRangeFloatParameter : FloatParameterDecoratorBase
    {
        public MdcMaxRangeFloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<MdcMaxRangeFloatParameter>()
            .WithVariableId("V_MdcDescriptor")
            .WithSubIndex(2)
            .WithTitle("Upper limit");
    }
}
