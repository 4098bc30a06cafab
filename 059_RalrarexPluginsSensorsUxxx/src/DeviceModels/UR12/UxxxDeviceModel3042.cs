/*
 * UR12 device model that returns eight additions from CreateModelAdditions, sharing one
 * DistanceAddition between the list and the AnalogOutputAddition. It has no other logic; both
 * constructors forward to UxxxExceptUF300DeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UR12
{
    public sealed class UxxxDeviceModel3042 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Internal overload without an ISensor; it only calls the base constructor with the three
        /// services.
        /// </summary>
        internal UxxxDeviceModel3042( //
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : //
            base(
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
        {
        }


        public UxxxDeviceModel3042( //
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : //
            base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
        {
        }


        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Held in a local because the same instance is needed twice, once as a list entry and
            // once as the AnalogOutputAddition argument.
            var distanceAddition = new DistanceAddition(15, 530);

            // Same eight additions as UxxxDeviceModel3040 with the same DistanceAddition arguments
            // 15 and 530. The only difference is that AnalogOutputAddition receives true instead
            // of false as its second argument.
            return new IDeviceModelAddition[]
            {
                new QualityAddition(),
                new SonicConeAddition(),
                new BlueLedAddition(),
                new RedLedAddition(),

                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),

                distanceAddition,
                new AnalogOutputAddition(
                    distanceAddition,
                    true),
            };
        }
    }
}
