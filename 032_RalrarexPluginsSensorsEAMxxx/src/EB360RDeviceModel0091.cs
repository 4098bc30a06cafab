/*
 * Defines the EB360-R model variant that does not implement IMultiturnDevice. This is the only
 * difference from EB360RDeviceModel0090, since both rely entirely on EB360RDeviceModelBase.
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
    /// Device model EB360-R (singleturn)
    /// </summary>
    public sealed class EB360RDeviceModel0091 : EB360RDeviceModelBase 
    {
        /// <summary>
        /// Only forwards its dependencies to the base constructor.
        /// </summary>
        public EB360RDeviceModel0091(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
           
        }
    }
}
