/*
 * Models devices that report a single target: on top of the signals R600VDeviceModelBase attaches,
 * it adds one distance signal and one confidence signal, and it passes its constructor
 * dependencies unchanged to the base.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases
{
    public class DeviceModelR600VSingleObjectDeviceModel : R600VDeviceModelBase
    {
        public DeviceModelR600VSingleObjectDeviceModel(
            ISensor sensor
            , IVariableSyncManager variableSyncManager
            , IDeviceCommandFactory deviceCommandFactory
            , IBuilderContainer builderContainer
            ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            // The base signals attach first, before the two target signals.
            base.AttachSignals();
            
            AttachSignal<TargetDistanceSignal>();
            AttachSignal<TargetConfidenceSignal>();
        }
    }
}
