using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Auto
{
    /// <summary>
    /// When the sensor teaches itself, as a long with states on sub-index 1 of V_AutoTeachSettings
    /// like the older Parameter.SignalProcessing.AutoTeachModeParameter. The states come from the
    /// device model that attaches it.
    /// </summary>
    public class AutoTeachModeParameter : LongParameterDecoratorBase
    {
        public AutoTeachModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<AutoTeachModeParameter>()
                .WithVariableId("V_AutoTeachSettings")
                .WithSubIndex(1)
                .WithTitle("Auto teach mode");
        }
    }
}
