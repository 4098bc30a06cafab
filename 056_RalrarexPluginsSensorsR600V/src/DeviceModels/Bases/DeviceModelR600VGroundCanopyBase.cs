/*
 * Extends R600VDeviceModelBase so that a device also exposes ground and canopy readings, with one
 * confidence signal and one distance signal for each layer; derived firmware models add their own
 * signals and parameters on top.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases
{
    public class DeviceModelR600VGroundCanopyBase : R600VDeviceModelBase
    {
        public DeviceModelR600VGroundCanopyBase(ISensor sensor
            , IVariableSyncManager variableSyncManager
            , IDeviceCommandFactory deviceCommandFactory
            , IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            // The base signals are attached first; without this call only the four signals below
            // would be attached.
            base.AttachSignals();
            AttachSignal<GroundConfidenceSignal>();
            AttachSignal<CanopyConfidenceSignal>();
            AttachSignal<GroundDistanceSignal>();
            AttachSignal<CanopyDistanceSignal>();
        }
    }
}
