using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the filter (perturbation time and filter mode), the background tracking and the auto teach
/// that the signal processing group shows.
/// </summary>
public class ExtendedSignalProcessingAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<PerturbationTimeParameter>();
        AttachParameter<ProcessValueFilterModeParameter>();
        AttachParameter<ModeAShortTermBShortTermParameter>();
        AttachParameter<BackgroundTrackingTimeParameter>();
        AttachParameter<AutoTeachModeParameter>();
        AttachParameter<AutoTeachTimeParameter>();
    }
}
