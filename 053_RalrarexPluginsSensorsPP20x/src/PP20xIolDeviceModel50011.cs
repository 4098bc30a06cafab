/*
 * Concrete IO-Link PP20x model with no members of its own: it forwards its four dependencies to
 * PP20xIolDeviceModelBase and keeps that base's attachments unchanged.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    /// <summary>
    /// Sealed, so no subclass can add to the inherited configuration.
    /// </summary>
    public sealed class PP20xIolDeviceModel50011 : PP20xIolDeviceModelBase
    {
        public PP20xIolDeviceModel50011(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
