namespace Ralrarex.Plugins.Sensors.OM60
{
    using System.Collections.Generic;
    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
    using Ralrarex.Plugins.Sensors.OM60.DeviceModelAdditions;

    /// <summary>
    /// An implementation of the OM60 device architecture with specific
    /// additions for current (Analog Current) sensors.
    /// </summary>
    public sealed class OM60CurrentDeviceModel : OM60DeviceModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OM60CurrentDeviceModel"/> class.
        /// </summary>
        /// <param name="variableSyncManager">The variable synchronization manager.</param>
        /// <param name="deviceCommandFactory">The device command factory.</param>
        /// <param name="builderContainer">The builder container.</param>
        internal OM60CurrentDeviceModel(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OM60CurrentDeviceModel"/> class.
        /// </summary>
        /// <param name="sensor">The sensor.</param>
        /// <param name="variableSyncManager">The variable synchronization manager.</param>
        /// <param name="deviceCommandFactory">The device command factory.</param>
        /// <param name="builderContainer">The builder container.</param>
        public OM60CurrentDeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Gets the specific model additions that apply to this model configuration.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Because this method is an iterator, a new AnalogCurrentAddition is created each time
            // the returned sequence is enumerated, not once per model, so enumerating it twice
            // gives two separate instances. It is the only addition yielded, and this is the only
            // override in the class, so the analog current features are all that this model adds
            // on top of OM60DeviceModelBase.
            yield return new AnalogCurrentAddition();
        }
    }
}
