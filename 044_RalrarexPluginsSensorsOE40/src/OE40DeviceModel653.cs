/*
 * Declares a second sealed variant that is built the same way: it has no members of its own and
 * relies entirely on OE40DeviceModelBase for what it does.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OE40
{
    public sealed class OE40DeviceModel653 : OE40DeviceModelBase
    {
        #region ConstructorsScope

        /// <summary>
        /// Internal overload with no sensor argument that forwards the three dependencies untouched
        /// to the base constructor taking the same parameters.
        /// </summary>
        internal OE40DeviceModel653(
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Public overload that adds the sensor argument and forwards it, together with the three
        /// dependencies in the same order, to the base constructor.
        /// </summary>
        public OE40DeviceModel653(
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
