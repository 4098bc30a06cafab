/*
 * Declares a sealed device model variant that adds no members of its own and hands every
 * dependency to OE40DeviceModelBase, so all of its behaviour comes from that base class.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OE40
{
    public sealed class OE40DeviceModel651 : OE40DeviceModelBase
    {
        #region ConstructorsScope

        /// <summary>
        /// Internal overload without a sensor: it passes the three dependencies unchanged to the
        /// matching base constructor, so outside code cannot call it.
        /// </summary>
        internal OE40DeviceModel651(
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Public overload that also takes the sensor and passes it first, followed by the same
        /// three dependencies, to the base constructor.
        /// </summary>
        public OE40DeviceModel651(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        #endregion //#endregion ConstructorsScope
    }
}
