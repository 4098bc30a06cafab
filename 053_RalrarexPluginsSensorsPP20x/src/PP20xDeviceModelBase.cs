/*
 * Base for PP20x device models. The constructor passes the sensor, variable sync manager, command
 * factory and builder container unchanged to DeviceModelBase. HasSwitchingSignalChannel2 answers
 * through HasParameter with the switch-mode interface type, so its result depends only on which
 * parameters a subclass attaches.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    public abstract class PP20xDeviceModelBase : DeviceModelBase
    {
        protected PP20xDeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Whether the model offers the second switching signal channel, given by its switch mode.
        /// </summary>
        public bool HasSwitchingSignalChannel2() => HasParameter<ISsc2SwitchModeParameter>();
    }
}
