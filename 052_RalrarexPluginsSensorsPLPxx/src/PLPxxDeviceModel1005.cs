/*
 * Declares a device model class with no members of its own: it inherits all behavior from
 * PLPxxDeviceModelBase, and its constructor passes its four dependencies to the base unchanged.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;

namespace Ralrarex.Plugins.Sensors.PLPxx
{
    /// <summary>
    /// Because the constructor body is empty, an instance differs from its base only in its runtime
    /// type, which code can still tell apart by type checks.
    /// </summary>
    public class PLPxxDeviceModel1005 : PLPxxDeviceModelBase
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="sensor"></param>
        /// <param name="variableSyncManager"></param>
        /// <param name="deviceCommandFactory"></param>
        /// <param name="builderContainer"></param>
        public PLPxxDeviceModel1005(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
