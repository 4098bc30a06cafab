/*
 * Describes one sensor model by overriding only CreateModelAdditions. It repeats the 3021
 * additions, including one DistanceAddition shared with AnalogOutputAddition, but passes 1500
 * instead of 530 as the DistanceAddition's second argument. It also passes false rather than true
 * to AnalogOutputAddition, and it leaves out the digital input mode override.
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
    /// Device model for a 3003 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3003 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3003(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3003(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Kept in a local so the AnalogOutputAddition below works on this same instance.
            var distanceAddition = new DeviceModelAdditions.DistanceAddition(15, 1500);

            // The additions here are the same as in 3021; only the DistanceAddition argument and
            // the AnalogOutputAddition flag differ.
            return new IDeviceModelAddition[]
            {
                new DeviceModelAdditions.QualityAddition(),
                new DeviceModelAdditions.SonicConeAddition(),
                new DeviceModelAdditions.BlueLedAddition(),
                new DeviceModelAdditions.TeachAddition(),
                new DeviceModelAdditions.TeachFlagSp12Addition(),
                new DeviceModelAdditions.TemperatureSettingsAddition(),
                distanceAddition,
                new DeviceModelAdditions.AnalogOutputAddition(distanceAddition, false)
            };
        }

        #endregion
    }
}
