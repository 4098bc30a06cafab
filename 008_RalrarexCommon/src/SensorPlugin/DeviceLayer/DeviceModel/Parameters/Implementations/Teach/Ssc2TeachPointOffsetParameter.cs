using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    /// <summary>
    /// Teach point offset of switching signal channel 2. The device variable differs between the
    /// plugins, which name it when they attach the parameter.
    /// </summary>
    public class Ssc2TeachPointOffsetParameter : LongParameterDecoratorBase, ISsc2TeachPointOffsetParameter
    {
        public Ssc2TeachPointOffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc2TeachPointOffsetParameter>()
                .WithTitle("Teach point offset");
        }
    }
}
