using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using O200States = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing.DetectionModeParameter.States;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the detection mode (the long parameter the signal processing group shows as radio buttons)
/// with O200's states: standard is code 0 and foil rupture code 1.
/// </summary>
public class DetectionModeAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DetectionModeParameter>()
            .WithOverwritingStates(new DeviceState(0, O200States.Standard), new DeviceState(1, O200States.FoilRuptureBreak));
    }
}
