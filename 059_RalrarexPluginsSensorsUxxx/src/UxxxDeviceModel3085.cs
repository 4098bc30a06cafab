using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    /// <summary>Представляет модель устройства для Uxxx с кодом изделия "30.85" с поддержкой Режима Обучения</summary>
    public sealed class UxxxDeviceModel3085 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Sensor-less variant, reachable only from inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3085(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="UxxxDeviceModel3085"/> class.</summary>
        /// <param name="sensor">The sensor.</param>
        /// <param name="variableSyncManager">The variable synchronize manager.</param>
        /// <param name="deviceCommandFactory">The device's commands factory.</param>
        /// <param name="builderContainer">The builders' container.</param>
        public UxxxDeviceModel3085(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>Creates the model's additions.</summary>
        /// <returns>
        ///     Returns an array contained
        ///     <see cref="IDeviceModelAddition" />.
        /// </returns>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Each enumeration of this iterator builds fresh additions. Within one pass, a single
            // distance addition is shared: the reflector gets it and it is yielded last. A second
            // new instance would leave the reflector tied to an addition the model never receives.
            var distanceAddition = new DistanceAddition(null, null, true);
            yield return new ReflectorAddition(distanceAddition);
            yield return new QualityAddition();
            yield return new SonicConeAddition();
            yield return new QTeachAddition();
            yield return new BlueLedAddition();
            yield return new RedLedAddition();
            yield return new TeachFlagSp12Addition();
            yield return new TemperatureSettingsAddition();
            // Created first but yielded after all the others.
            yield return distanceAddition;
        }
    }
}
