/*
 * Builds one Uxxx device model whose additions share a single 15.0 to 1500 DistanceAddition with
 * an AnalogOutputAddition built with isCurrentType false. Both constructors forward their services
 * to UxxxDeviceModelBase, and only the public one supplies a sensor.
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
    public sealed class UxxxDeviceModel3003 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Overload without a sensor, internal to the assembly; it forwards the three services to
        /// the base.
        /// </summary>
        internal UxxxDeviceModel3003(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        public UxxxDeviceModel3003(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A local, so the listed instance and the one handed to AnalogOutputAddition are the
            // same object.
            var distance = new DistanceAddition(from : 15.0, to : 1500, extended: true);
            // The analog output here is built with isCurrentType false, while the 3001 and 3021
            // models pass true.
            return new IDeviceModelAddition[]
            {
                new QualityAddition(),
                new SonicConeAddition(),
                new BlueLedAddition(),
                new TeachAddition(),
                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),
                distance,
                new AnalogOutputAddition(distance, isCurrentType: false)
            };
        }
    }
}
