/*
 * Describes one sensor model by overriding only CreateModelAdditions, so all parameters come from
 * the base. It returns the same seven additions as 3025, with 1500 instead of 530 as the
 * DistanceAddition's second argument.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using DeviceModelAdditions = Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U500
{
    /// <summary>
    /// Device model for a 3005 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3005 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3005(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3005(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        /// <summary>
        /// Lists the additions in a different order from 3025, and ends with a trailing comma that
        /// C# permits in array initializers. Nothing in this file depends on the order; a new array
        /// is returned on each call.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => new IDeviceModelAddition[]
        {
            new DeviceModelAdditions.BlueLedAddition(),
            new DeviceModelAdditions.TeachAddition(),
            new DeviceModelAdditions.TeachFlagSp12Addition(),
            new DeviceModelAdditions.TemperatureSettingsAddition(),
            new DeviceModelAdditions.DistanceAddition(15, 1500),
            new DeviceModelAdditions.QualityAddition(),
            new DeviceModelAdditions.SonicConeAddition(),
        };

        #endregion
    }
}
