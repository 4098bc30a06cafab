/*
 * Declares the feature set for sensor variant 221, which is close to 201. It shares the two set
 * points over 0 to 65535, the quality value, the hysteresis alignment setting and the set point 2
 * teach states. It has no local teach or QTeachTimeOut additions and adds DigitalOutputAddition
 * instead.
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
    public sealed class O200DeviceModel221 : O200DeviceModelBase
    {
        /// <summary>
        /// Holds no state; all four arguments go straight to the base.
        /// </summary>
        public O200DeviceModel221(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // TeachStateParameterAddition(true) enables set point 2 states, matching the
            // SetPoint2Addition in the list. The array is rebuilt on each call.
            return new IDeviceModelAddition[]
            {
                new DynamicAndTwoPointTeachAddition(), new TransmitterSignalAddition(),
                new MeasurementModeAddition(eco: true, edge: false, smartThreshold: false, noisy: false),
                new DigitalOutputAddition(),
                new Mdc.QualityAddition(32000), new SetPoint1Addition(0, 65535, hasTeachPointOffset: true, Unit.None,
                    title: null, hasStaticTeachCommand: true),
                new SetPoint2Addition(0, 65535, Unit.None, true, false, true, null), new HysteresisAlignmentModeAddition(false),
                new TeachStateParameterAddition(true), new DeviceAccessLockAddition()
            };
        }
    }
}
