/*
 * Declares the feature set for sensor variant 225: a forwarding constructor over
 * O200DeviceModelBase and a short additions list. Like 221 it includes DigitalOutputAddition, and
 * these are the only two variants here that do. It has no local teach, QTeachTimeOut, transmitter
 * signal or measurement mode additions.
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
    public sealed class O200DeviceModel225 : O200DeviceModelBase
    {
        /// <summary>
        /// Forwards its four dependencies to the base unchanged.
        /// </summary>
        public O200DeviceModel225(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Returns a new array on each call. TeachStateParameterAddition(false) goes with the
        /// absence of a SetPoint2Addition.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Set point 1 takes 2000 with Unit.None, unlike 211, 213 and 217, which give no unit.
            // Intensity and quality carry the same 2000.
            return new IDeviceModelAddition[]
            {
                new Mdc.IntensityAddition(2000),
                new SetPoint1Addition(2000, Unit.None, hasTeachPointOffset: true, hasStaticTeachCommand: true),
                new Mdc.QualityAddition(2000), new DynamicAndTwoPointTeachAddition(),
                new DigitalOutputAddition(), new TeachStateParameterAddition(false), new DeviceAccessLockAddition()
            };
        }
    }
}
