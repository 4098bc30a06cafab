using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// Marks a UF300 model as measuring distance (the documents show the distance charts). The
    /// UF300 base attaches the distance signal, set points and histogram set itself; this adds the
    /// range of that histogram, as DistanceAddition does for the other models.
    /// </summary>
    public class UF300DistanceAddition : DeviceModelAdditionBase, IDistanceAddition
    {
        public override void AttachParameters()
        {
            AttachParameter<HistogramDistanceRangeStartFloatParameter>();
            AttachParameter<HistogramDistanceRangeEndFloatParameter>();
        }
    }
}
