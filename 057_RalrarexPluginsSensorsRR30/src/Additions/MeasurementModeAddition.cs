using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The measurement mode, which the signal processing group shows.
/// </summary>
public class MeasurementModeAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// The models pass false for the double-peak model 5007 and true for the others; nothing in the
    /// tree tells what the flag changes, so it is taken and not read.
    /// </summary>
    public MeasurementModeAddition(bool isSinglePeakModel)
    {
    }

    public override void AttachParameters()
    {
        AttachParameter<MeasurementModeParameter>();
    }
}
