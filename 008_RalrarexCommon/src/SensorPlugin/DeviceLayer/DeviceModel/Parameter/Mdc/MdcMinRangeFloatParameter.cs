using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax
{
    /// <summary>
    /// Device model key and typed access for <see cref="MdcMinRangeFloatParameter"/>.
    /// </summary>
    public interface IMdcMinRangeFloatParameter : IFloatParameter
    {
    }

    /// <summary>
    /// Lower limit of the channel descriptor as a float, at sub-index 1 (the sub-index
    /// <see cref="MdcMinRangeParameter"/> reads as a long).
    /// </summary>
    public class MdcMinRangeFloatParameter : FloatParameterDecoratorBase, IMdcMinRangeFloatParameter
    {
        public MdcMinRangeFloatParameter(FloatParameter parameter) : base(parameter) { }
        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<MdcMinRangeFloatParameter>().WithVariableId("V_MdcDescriptor").WithSubIndex(1).WithTitle("Lower limit");
    }
}
