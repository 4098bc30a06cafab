/*
 * Registers two resettable histogram parameter sets and the four start and end parameters that
 * bound them, each by type alone through the base class's attach calls.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The resettable distance and velocity histograms and their ranges, which the condition monitoring doc shows.
/// </summary>
public class VelocityAndDistanceHistogramAddition : DeviceModelAdditionBase
{
    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<DistanceResettableHistogramParameterSet>();
        AttachHistogramParameterSet<VelocityResettableHistogramParameterSet>();
    }

    public override void AttachParameters()
    {
        AttachParameter<HistogramDistanceRangeStartFloatParameter>();
        AttachParameter<HistogramDistanceRangeEndFloatParameter>();
        // Velocity bounds use the LifeTime range types, unlike the Float types of the distance
        // bounds above; each start stays paired with its end.
        AttachParameter<HistogramVelocityLifeTimeRangeStartParameter>();
        AttachParameter<HistogramVelocityLifeTimeRangeEndParameter>();
    }
}
