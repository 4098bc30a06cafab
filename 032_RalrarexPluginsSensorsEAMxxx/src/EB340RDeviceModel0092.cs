/*
 * Defines the EB340-R model variant that implements IMultiturnDevice. It adds no members, so its
 * signals and parameters come from EB360RDeviceModelBase, the same base used by the EB360-R
 * models.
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
    /// Device model EB340-R (singleturn / multiturn)
    /// </summary>
    public sealed class EB340RDeviceModel0092 : EB360RDeviceModelBase, IMultiturnDevice
    {
        /// <summary>
        /// Hands all four dependencies unchanged to EB360RDeviceModelBase. The body is empty.
        /// </summary>
        public EB340RDeviceModel0092(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {

        }
    }
}
