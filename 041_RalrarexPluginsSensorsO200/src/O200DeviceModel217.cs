/*
 * Declares the feature set for sensor variant 217, a subclass of O200DeviceModelBase whose
 * constructor forwards its dependencies and whose override lists the additions. It is the only
 * variant here whose MeasurementModeAddition turns edge on, together with eco.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;
using Mdc = Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

namespace Ralrarex.Plugins.Sensors.O200
{
    public sealed class O200DeviceModel217 : O200DeviceModelBase
    {
        /// <summary>
        /// Forwards all four dependencies to the base unchanged.
        /// </summary>
        public O200DeviceModel217(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Builds a new array on each call. Local teach enables both key-lock and keyless modes,
        /// and smartThreshold and noisy stay off. TeachStateParameterAddition(false) goes with
        /// having no SetPoint2Addition.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Intensity, set point 1 and quality share 5000. Set point 1 takes the short form
            // without a unit, so this file needs no Ralrarex.Common.Utils import.
            return new IDeviceModelAddition[]
            {
                new Mdc.IntensityAddition(5000), new SetPoint1Addition(5000, hasTeachPointOffset: true, hasStaticTeachCommand: true),
                new Mdc.QualityAddition(5000), new DynamicAndTwoPointTeachAddition(),
                new LocalTeachModeAddition(teachKeyLock: true, teachKeyless: true), new QTeachTimeOutAddition(),
                new TransmitterSignalAddition(),
                new MeasurementModeAddition(eco: true, edge: true, smartThreshold: false, noisy: false),
                new TeachStateParameterAddition(false), new DeviceAccessLockAddition()
            };
        }
    }
}
