using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax
{
    /// <summary>
    /// Floating-point form of the channel descriptor's lower limit (MdcMinRangeParameter).
    /// </summary>
    public class MdcMinRangeFloatParameter : FloatParameterDecoratorBase
    {
        public MdcMinRangeFloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<MdcMinRangeFloatParameter>()
            .WithVariableId("V_MdcDescriptor")
            .WithSubIndex(1)
            .WithTitle("Lower limit");
    }
}
