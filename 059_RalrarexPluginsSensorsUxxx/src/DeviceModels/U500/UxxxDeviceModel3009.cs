/*
 * Describes one sensor model through CreateModelAdditions alone. It matches 3029, with one
 * DistanceAddition instance placed in the array and also passed to ReflectorAddition, but uses
 * 1500 instead of 530 as that addition's second argument.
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
    /// Device model for a 3009 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3009 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3009(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3009(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Kept in a local so ReflectorAddition below gets the same instance that is listed in
            // the array.
            var distanceAddition = new DeviceModelAdditions.DistanceAddition(15, 1500);

            // A new array is built on each call, and within it the distance instance is shared
            // with ReflectorAddition.
            return new IDeviceModelAddition[]
            {
                new DeviceModelAdditions.QualityAddition(),
                new DeviceModelAdditions.SonicConeAddition(),
                new DeviceModelAdditions.BlueLedAddition(),
                new DeviceModelAdditions.TeachAddition(),
                new DeviceModelAdditions.TeachFlagSp12Addition(),
                new DeviceModelAdditions.TemperatureSettingsAddition(),
                distanceAddition,
                new DeviceModelAdditions.ReflectorAddition(distanceAddition)
            };
        }

        #endregion
    }
}
