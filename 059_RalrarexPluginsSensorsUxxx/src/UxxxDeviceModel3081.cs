using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    /// <summary>Представляет модель устройства для Uxxx с кодом изделия "30.81" с поддержкой Режима Обучения и дополнительным выходом</summary>
    public sealed class UxxxDeviceModel3081 : UxxxTeachModeSettingsAndAdditionalOutputDeviceModelBase
    {
        /// <summary>
        /// Same as the public constructor but without a sensor. Being internal, only code in this
        /// assembly can build a model this way. The class adds no members, so teach mode and the
        /// extra output come entirely from the base class.
        /// </summary>
        internal UxxxDeviceModel3081(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="UxxxDeviceModel3081" /> class.</summary>
        /// <param name="sensor">The sensor.</param>
        /// <param name="variableSyncManager">The variable synchronize manager.</param>
        /// <param name="deviceCommandFactory">The device's commands factory.</param>
        /// <param name="builderContainer">The builders' container.</param>
        public UxxxDeviceModel3081(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
    }
}
