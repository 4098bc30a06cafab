/*
 * Defines the EB340-R model variant without IMultiturnDevice. It adds no members and relies on
 * EB360RDeviceModelBase for all its setup, like EB340RDeviceModel0092.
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
    /// Device model EB340-R (singleturn)
    /// </summary>
    public sealed class EB340RDeviceModel0093 : EB360RDeviceModelBase
    {
        /// <summary>
        /// Forwards its dependencies unchanged to the base constructor and does nothing else.
        /// </summary>
        public EB340RDeviceModel0093(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {

        }
    }
}
