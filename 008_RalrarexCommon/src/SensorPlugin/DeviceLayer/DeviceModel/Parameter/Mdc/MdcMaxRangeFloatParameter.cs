using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax
{
    /// <summary>
    /// Device model key and typed access for <see cref="MdcMaxRangeFloatParameter"/>.
    /// </summary>
    public interface IMdcMaxRangeFloatParameter : IFloatParameter
    {
    }

    /// <summary>
    /// Upper limit of the channel descriptor as a float, at sub-index 2 (the sub-index
    /// <see cref="MdcMaxRangeParameter"/> reads as a long).
    /// </summary>
    public class MdcMaxRangeFloatParameter : FloatParameterDecoratorBase, IMdcMaxRangeFloatParameter
    {
        public MdcMaxRangeFloatParameter(FloatParameter parameter) : base(parameter) { }
        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<MdcMaxRangeFloatParameter>().WithVariableId("V_MdcDescriptor").WithSubIndex(2).WithTitle("Upper limit");
    }
}
