using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    /// <summary>Представляет модель устройства для Uxxx с кодом изделия "30.89" с поддержкой Режима Обучения и настройкой расстояния до рефлектора</summary>
    public sealed class UxxxDeviceModel3089 : UxxxTeachModeSettingsAndReflectorDeviceModelBase
    {
        /// <summary>
        /// Sensor-less variant of the public constructor, reachable only from inside this assembly
        /// because it is internal. Nothing is overridden here, so teach mode and the reflector
        /// distance setting are defined wholly by the base class.
        /// </summary>
        internal UxxxDeviceModel3089(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="UxxxDeviceModel3089"/> class.</summary>
        /// <param name="sensor">The sensor.</param>
        /// <param name="variableSyncManager">The variable synchronize manager.</param>
        /// <param name="deviceCommandFactory">The device's commands factory.</param>
        /// <param name="builderContainer">The builders' container.</param>
        public UxxxDeviceModel3089(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
