using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The second digital output: its source, which the input/output doc reads.
/// </summary>
public class DigitalOutput2Addition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DigitalOutput2SourceParameter>();
    }
}
