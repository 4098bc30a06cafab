/*
 * Describes one sensor model through CreateModelAdditions alone, leaving all parameters to the
 * base. One DistanceAddition instance is created first and shared: it appears in the returned
 * array and is also passed to ReflectorAddition. The layout matches 3021 with ReflectorAddition in
 * place of AnalogOutputAddition.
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
    /// Device model for a 3029 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3029 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3029(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3029(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Held in a local so the ReflectorAddition below receives the very instance that is
            // also listed in the array, not a second copy.
            var distanceAddition = new DeviceModelAdditions.DistanceAddition(15, 530);

            // A new array is built on each call, but the distance instance inside it is shared
            // with ReflectorAddition within that call.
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
