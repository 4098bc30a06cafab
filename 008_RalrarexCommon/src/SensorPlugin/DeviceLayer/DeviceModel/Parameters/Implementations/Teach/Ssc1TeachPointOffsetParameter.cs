using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    /// <summary>
    /// Teach point offset of switching signal channel 1. The device variable differs between the
    /// plugins, which name it when they attach the parameter.
    /// </summary>
    public class Ssc1TeachPointOffsetParameter : LongParameterDecoratorBase, ISsc1TeachPointOffsetParameter
    {
        public Ssc1TeachPointOffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1TeachPointOffsetParameter>()
                .WithTitle("Teach point offset");
        }
    }
}
