using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    /// <summary>
    /// Teach window size, which plugin 049 attaches. No sensor in the tree names its variable: it is
    /// named after the teach point offset's ("V_TeachPointOffset").
    /// </summary>
    public class TeachWindowSizeParameter : LongParameterDecoratorBase, ITeachWindowSizeParameter
    {
        public TeachWindowSizeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TeachWindowSizeParameter>()
                .WithVariableId("V_TeachWindowSize")
                .WithTitle("Teach window size");
        }
    }
}
