/*
 * Defines a device model that builds on HOGxxxDeviceModelBase and overrides CreateModelAdditions
 * to supply a fixed pair of additions. The constructor passes its four dependencies unchanged to
 * the base class.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    using System.Collections.Generic;

    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
    using Ralrarex.Plugins.Sensors.HOGxxx.DeviceModelAdditions;

    public sealed class HOGxxxDeviceModel820 : HOGxxxDeviceModelBase
    {
        public HOGxxxDeviceModel820(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Builds a new two-element array on each call, holding fresh HOGStatusLEDAddition and
        /// HOGDetailedEventLogAddition instances. Because of this, separate calls never share an
        /// addition object, and the additions keep this order.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            return new IDeviceModelAddition[]
            {
                new HOGStatusLEDAddition(),
                new HOGDetailedEventLogAddition(),
            };
        }
    }
}
