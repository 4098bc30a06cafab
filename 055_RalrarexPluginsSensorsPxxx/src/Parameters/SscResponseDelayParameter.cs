using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// The switching outputs' response delay in milliseconds, one for both channels, at the
    /// sub-index where a single channel's delay stands (the input damping is sub-index 32 of the
    /// same variable).
    /// </summary>
    public class SscResponseDelayParameter : SscResponseDelayParameterBase
    {
        public SscResponseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<SscResponseDelayParameter>()
            .WithVariableId("V_SSC_ResponseDelay")
            .WithSubIndex(2)
            .WithTitle("Response delay")
            .WithUnit(Unit.Millisecond);
    }
}
