/*
 * Declares the feature set for sensor variant 213: a constructor that forwards to
 * O200DeviceModelBase, and an override that lists its additions, with intensity, set point 1 and
 * quality all set to 3000.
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
    /// <summary>
    /// Profile for variant 213. Along with 225 it lacks both TransmitterSignalAddition and
    /// MeasurementModeAddition. This file does not import Ralrarex.Common.Utils, which the profiles
    /// passing a Unit value do.
    /// </summary>
    public sealed class O200DeviceModel213 : O200DeviceModelBase
    {
        /// <summary>
        /// Passes its four dependencies to the base as they are.
        /// </summary>
        public O200DeviceModel213(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Both key-lock and keyless local teach are on. TeachStateParameterAddition(false)
            // goes with the absence of a SetPoint2Addition. QTeachTimeOutAddition is listed before
            // LocalTeachModeAddition here, the reverse of 211 and 217, and a new array is returned
            // on each call.
            return new IDeviceModelAddition[]
            {
                new Mdc.IntensityAddition(3000), new SetPoint1Addition(3000, hasTeachPointOffset: true, hasStaticTeachCommand: true),
                new Mdc.QualityAddition(3000), new DynamicAndTwoPointTeachAddition(),
                new QTeachTimeOutAddition(), new LocalTeachModeAddition(teachKeyLock: true, teachKeyless: true),
                new TeachStateParameterAddition(false),
                new DeviceAccessLockAddition()
            };
        }
    }
}
