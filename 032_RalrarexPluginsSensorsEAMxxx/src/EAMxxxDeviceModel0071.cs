/*
 * Defines a sealed device model with no members of its own, built entirely on
 * EAMxxxDeviceModelBase. Unlike EAMxxxDeviceModel0070, it does not implement IMultiturnDevice.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Plugins.Sensors.EAMxxx.Base;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    /// <summary>
    /// Device model singleturn
    /// </summary>
    public sealed class EAMxxxDeviceModel0071 : EAMxxxDeviceModelBase
    {
        /// <summary>
        /// Passes the sensor, sync manager, command factory and builder container straight to the
        /// base constructor. The body is empty.
        /// </summary>
        public EAMxxxDeviceModel0071(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
           
        }
    }
}
