/*
 * Describes one sensor model by returning its additions from the one hook it overrides,
 * CreateModelAdditions. The list is the 3021 set without AnalogOutputAddition, and parameters are
 * left entirely to the base because AttachParameters is not overridden.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using DeviceModelAdditions = Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U300
{
    /// <summary>
    /// Device model for a 3025 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3025 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3025(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3025(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        /// <summary>
        /// A fresh array is built on every call. Because no other addition takes the
        /// DistanceAddition as an argument here, it is created inline rather than held in a local.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => new IDeviceModelAddition[]
        {
            new DeviceModelAdditions.QualityAddition(),
            new DeviceModelAdditions.SonicConeAddition(),
            new DeviceModelAdditions.BlueLedAddition(),
            new DeviceModelAdditions.TeachAddition(),
            new DeviceModelAdditions.TeachFlagSp12Addition(),
            new DeviceModelAdditions.TemperatureSettingsAddition(),
            new DeviceModelAdditions.DistanceAddition(15, 530)
        };

        #endregion
    }
}
