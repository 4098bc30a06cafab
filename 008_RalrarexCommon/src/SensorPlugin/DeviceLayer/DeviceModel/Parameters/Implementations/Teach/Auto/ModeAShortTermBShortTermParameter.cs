using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Auto
{
    /// <summary>
    /// The background tracking mode, as a long with states on sub-index 1 of V_BackgroundTracking
    /// like the older Parameter.SignalProcessing.ModeAShortTermBShortTermParameter. The states come
    /// from the device model that attaches it.
    /// </summary>
    public class ModeAShortTermBShortTermParameter : LongParameterDecoratorBase
    {
        public ModeAShortTermBShortTermParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ModeAShortTermBShortTermParameter>()
                .WithVariableId("V_BackgroundTracking")
                .WithSubIndex(1)
                .WithTitle("Mode A:Short-term B:Short-term");
        }
    }
}
