/*
 * Defines a sealed device model that adds nothing of its own beyond implementing IMultiturnDevice;
 * its signals, parameters and behaviour all come from EAMxxxDeviceModelBase. That interface is the
 * only thing that sets it apart from EAMxxxDeviceModel0071.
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
    /// Device model singleturn/multiturn
    /// </summary>
    public sealed class EAMxxxDeviceModel0070 : EAMxxxDeviceModelBase, IMultiturnDevice
    {
        /// <summary>
        /// Passes all four dependencies unchanged to the base constructor and does no other setup.
        /// </summary>
        public EAMxxxDeviceModel0070(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
           
        }
    }
}
