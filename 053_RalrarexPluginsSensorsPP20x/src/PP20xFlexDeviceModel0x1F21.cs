/*
 * Concrete flex PP20x model that adds no members: it forwards its four dependencies to
 * PP20xFlexDeviceModelBase and inherits that base's whole signal and parameter set.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    /// <summary>
    /// Sealed, so the inherited configuration is final for this model.
    /// </summary>
    public sealed class PP20xFlexDeviceModel0x1F21 : PP20xFlexDeviceModelBase
    {
        public PP20xFlexDeviceModel0x1F21(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
