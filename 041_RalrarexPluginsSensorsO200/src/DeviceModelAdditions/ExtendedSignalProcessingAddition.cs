using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using AutoTeachModeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Auto.AutoTeachModeParameter;
using ModeAShortTermBShortTermParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Auto.ModeAShortTermBShortTermParameter;
using AutoTeachStates = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing.AutoTeachModeParameter.States;
using TrackingStates = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing.ModeAShortTermBShortTermParameter.States;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the filter (perturbation time and filter mode), the background tracking and the auto teach
/// that the signal processing group shows; the tracking and auto teach modes are the long
/// parameters its radio buttons take, with the device codes of the older state parameters.
/// </summary>
public class ExtendedSignalProcessingAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<PerturbationTimeParameter>();
        AttachParameter<ProcessValueFilterModeParameter>();
        AttachParameter<ModeAShortTermBShortTermParameter>()
            .WithOverwritingStates(new DeviceState(0, TrackingStates.Off), new DeviceState(1, TrackingStates.ATimeBEvent),
                new DeviceState(2, TrackingStates.ATimeBSlowAdapting), new DeviceState(3, TrackingStates.ATimeBEventMediumAdapting),
                new DeviceState(4, TrackingStates.ATimeBEventFastAdapting));
        AttachParameter<BackgroundTrackingTimeParameter>();
        AttachParameter<AutoTeachModeParameter>()
            .WithOverwritingStates(new DeviceState(0, AutoTeachStates.Off), new DeviceState(1, AutoTeachStates.On),
                new DeviceState(2, AutoTeachStates.OnlyIfBackgroundDetected));
        AttachParameter<AutoTeachTimeParameter>();
    }
}
