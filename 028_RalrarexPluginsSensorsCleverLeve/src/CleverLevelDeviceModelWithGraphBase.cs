namespace Ralrarex.Plugins.Sensors.CleverLevel
{
    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

    /// <summary>
    /// Device model with Graph parameter base class.
    /// </summary>
    /// <typeparam name="T">Type of the graph parameter's points.</typeparam>
    public abstract class CleverLevelDeviceModelWithGraphBase<T> :
        CleverLevelDeviceModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CleverLevelDeviceModelWithGraphBase{T}"/> class with sensor and graph parameter.
        /// </summary>
        /// <param name="sensor">ISensor.</param>
        /// <param name="variableSyncManager">Manager for synchronization variables from resource cycle.</param>
        /// <param name="deviceCommandFactory">CleverLevel Device Model Command Factory.</param>
        /// <param name="builderContainer">Builder for <see cref="IBuilderContainer"/>.</param>
        protected CleverLevelDeviceModelWithGraphBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Gets the graph parameter.
        /// </summary>
        public IGraphParameter<T> GraphParameter => this.GetParameter<IGraphParameter<T>>();
    }
}
