/*
 * Builds one Uxxx device model whose 15.0 to 1500 DistanceAddition is listed and also passed to a
 * ReflectorAddition, so both hold one instance. The constructors forward their services, and the
 * sensor if given, to UxxxDeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    public sealed class UxxxDeviceModel3009 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Overload without a sensor, internal to the assembly.
        /// </summary>
        internal UxxxDeviceModel3009(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        public UxxxDeviceModel3009(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Kept in a local so that the ReflectorAddition below receives the very instance that
            // is also in the list.
            var distance = new DistanceAddition(
                from: 15.0,
                to: 1500,
                extended: true);

            // Like the 3001 list, but ReflectorAddition takes the place of the analog output
            // addition.
            return new IDeviceModelAddition[]
            {
                new QualityAddition(),
                new SonicConeAddition(),
                new BlueLedAddition(),
                new TeachAddition(),
                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),
                distance,
                new ReflectorAddition(distance)
            };
        }
    }
}
