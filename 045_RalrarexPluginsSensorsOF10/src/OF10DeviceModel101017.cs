/*
 * Provides the concrete OF10 model for one device description, adding nothing of its own: every
 * signal, command, parameter and validator comes from OF10DeviceModelBase.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.OF10
{
    /// <summary>
    /// The OF10 device model based on IODD V1.0 from 10.10.2017
    /// </summary>
    public sealed class OF10DeviceModel101017 : OF10DeviceModelBase
    {
        /// <summary>
        /// Sensor-less overload, callable only from inside this assembly; it forwards its arguments
        /// unchanged.
        /// </summary>
        internal OF10DeviceModel101017(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Public overload that binds the model to a given sensor.
        /// </summary>
        public OF10DeviceModel101017(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
