/*
 * Gives a device model readings for up to eight objects, with a speed, a distance and a confidence
 * signal for each, on top of what R600VDeviceModelBase attaches. The class only overrides signal
 * attachment, and its constructor passes every dependency straight to the base, so derived
 * firmware models inherit all 24 object signals and add their own.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases
{
    public class DeviceModelR600VMultiObjectDeviceModelBase : R600VDeviceModelBase
    {
        public DeviceModelR600VMultiObjectDeviceModelBase(ISensor sensor
            , IVariableSyncManager variableSyncManager
            , IDeviceCommandFactory deviceCommandFactory
            , IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            // The base signals come first; dropping this call would leave the model with only the
            // 24 object signals.
            base.AttachSignals();

            // Signals are grouped by kind rather than by object, so object 3's speed, distance and
            // confidence are the third entry of each group of eight.
            AttachSignal<SpeedObject1Signal>();
            AttachSignal<SpeedObject2Signal>();
            AttachSignal<SpeedObject3Signal>();
            AttachSignal<SpeedObject4Signal>();
            AttachSignal<SpeedObject5Signal>();
            AttachSignal<SpeedObject6Signal>();
            AttachSignal<SpeedObject7Signal>();
            AttachSignal<SpeedObject8Signal>();

            AttachSignal<DistanceObject1Signal>();
            AttachSignal<DistanceObject2Signal>();
            AttachSignal<DistanceObject3Signal>();
            AttachSignal<DistanceObject4Signal>();
            AttachSignal<DistanceObject5Signal>();
            AttachSignal<DistanceObject6Signal>();
            AttachSignal<DistanceObject7Signal>();
            AttachSignal<DistanceObject8Signal>();

            AttachSignal<ConfidenceObject1Signal>();
            AttachSignal<ConfidenceObject2Signal>();
            AttachSignal<ConfidenceObject3Signal>();
            AttachSignal<ConfidenceObject4Signal>();
            AttachSignal<ConfidenceObject5Signal>();
            AttachSignal<ConfidenceObject6Signal>();
            AttachSignal<ConfidenceObject7Signal>();
            AttachSignal<ConfidenceObject8Signal>();
        }
    }
}
