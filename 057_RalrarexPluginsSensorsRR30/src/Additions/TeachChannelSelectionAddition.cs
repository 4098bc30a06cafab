using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The teach channel selection: which switching channel a teach writes.
/// </summary>
public class TeachChannelSelectionAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// The models pass true for the double-peak model 5007 and false for the others; nothing in the
    /// tree tells what the flag changes, so it is taken and not read.
    /// </summary>
    public TeachChannelSelectionAddition(bool isDoublePeakModel)
    {
    }

    public override void AttachParameters()
    {
        AttachParameter<TeachChannelSelectionParameter>();
    }
}
