using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led
{
    /// <summary>
    /// LED beam mode (the alignment guide), which plugin 049 attaches. No sensor in the tree names
    /// its variable: it is named after the other LED settings' variables.
    /// </summary>
    public class LedBeamModeParameter : LongParameterDecoratorBase, ILedBeamModeParameter
    {
        public LedBeamModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<LedBeamModeParameter>()
                .WithVariableId("V_LedBeamMode")
                .WithTitle("LED beam mode");
        }
    }
}
