/*
 * Declares the feature set for sensor variant 203: a constructor that forwards to
 * O200DeviceModelBase, and an override that lists additions. The teach-key lock is off and keyless
 * local teach is on. Teaching goes through ReflectorTeachAddition labelled "Teach background", and
 * the list adds BackgroundToleranceAddition.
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
    public sealed class O200DeviceModel203 : O200DeviceModelBase
    {
        /// <summary>
        /// Forwards all four dependencies to the base and keeps nothing of its own.
        /// </summary>
        public O200DeviceModel203(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Set point 1 runs 25 to 180 under the title "Background position", and the positional
            // false fills its hasTeachPointOffset slot. HysteresisAlignmentModeAddition gets true
            // here but false in 201 and 221, and there is no SetPoint2Addition.
            return new IDeviceModelAddition[]
            {
                new SetPoint1Addition(25, 180, false, Unit.None, title: "Background position",
                    hasStaticTeachCommand: true),
                new LocalTeachModeAddition(teachKeyLock: false, teachKeyless: true), new QTeachTimeOutAddition(),
                new TransmitterSignalAddition(),
                new ReflectorTeachAddition("Teach background"), new Mdc.QualityAddition(32000),
                new MeasurementModeAddition(eco: true, edge: false, smartThreshold: false, noisy: false),
                new HysteresisAlignmentModeAddition(true), new BackgroundToleranceAddition(),
                new TeachStateParameterAddition(false), new DeviceAccessLockAddition()
            };
        }
    }
}
