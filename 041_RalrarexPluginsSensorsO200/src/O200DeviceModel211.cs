/*
 * Declares the feature set for sensor variant 211: the constructor forwards its dependencies to
 * O200DeviceModelBase, and the override lists its additions. Intensity, set point 1 and quality
 * share 2000, and local teach allows both key-lock and keyless modes.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;
using Mdc = Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

namespace Ralrarex.Plugins.Sensors.O200
{
    public sealed class O200DeviceModel211 : O200DeviceModelBase
    {
        /// <summary>
        /// Keeps no state; the four dependencies go to the base unchanged.
        /// </summary>
        public O200DeviceModel211(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // SetPoint1Addition takes a single 2000 and no unit, unlike 205, which passes 0, 2000
            // and Unit.None. MeasurementModeAddition has every option off, eco included.
            return new IDeviceModelAddition[]
            {
                new Mdc.IntensityAddition(2000), new SetPoint1Addition(2000, hasTeachPointOffset: true, hasStaticTeachCommand: true),
                new Mdc.QualityAddition(2000), new DynamicAndTwoPointTeachAddition(),
                new LocalTeachModeAddition(teachKeyLock: true, teachKeyless: true), new QTeachTimeOutAddition(),
                new TransmitterSignalAddition(), new MeasurementModeAddition(eco: false, edge: false,
                    smartThreshold: false, noisy: false), new TeachStateParameterAddition(false),
                new DeviceAccessLockAddition()
            };
        }
    }
}
