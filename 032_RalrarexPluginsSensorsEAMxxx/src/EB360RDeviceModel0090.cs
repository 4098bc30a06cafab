/*
 * Defines the EB360-R model variant that implements IMultiturnDevice. It has no members of its
 * own, so everything apart from that interface is inherited from EB360RDeviceModelBase.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.EAMxxx.Base;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    /// <summary>
    /// Device model EB360-R (singleturn / multiturn)
    /// </summary>
    public sealed class EB360RDeviceModel0090 : EB360RDeviceModelBase, IMultiturnDevice
    {
        /// <summary>
        /// Passes the four dependencies directly to EB360RDeviceModelBase. The body is empty.
        /// </summary>
        public EB360RDeviceModel0090(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
           
        }
    }
}
