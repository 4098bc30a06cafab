/*
 * Builds one Uxxx device model by overriding CreateModelAdditions, which returns the feature
 * additions the base class then works with. Both constructors pass the variable sync manager, the
 * command factory and the builder container straight to UxxxDeviceModelBase. One DistanceAddition
 * instance is both listed and given to the analog output addition.
 */
using System.Collections.Generic;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    public sealed class UxxxDeviceModel3001 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Overload without a sensor, reachable only inside this assembly; it forwards the three
        /// services to the base unchanged.
        /// </summary>
        internal UxxxDeviceModel3001(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {}
        
        /// <summary>
        /// Public overload that also hands the sensor to the base.
        /// </summary>
        public UxxxDeviceModel3001(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer, IConfigurationService service)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Kept in a local because this one instance is listed and also passed to
            // AnalogOutputAddition. Both therefore hold the same DistanceAddition object, with the
            // range 15.0 to 1500 and extended set.
            var distance = new DistanceAddition(from : 15.0, to : 1500, extended: true);

            return new IDeviceModelAddition[]
            {
                new QualityAddition(),
                new SonicConeAddition(),
                new BlueLedAddition(),
                new TeachAddition(),
                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),
                distance,
                new AnalogOutputAddition(distance, true)
            };
        }
    }
}
