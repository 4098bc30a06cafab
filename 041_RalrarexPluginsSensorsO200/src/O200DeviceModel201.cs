/*
 * Declares the feature set for sensor variant 201 as a sealed subclass of O200DeviceModelBase. The
 * constructor forwards its dependencies to the base, and the one override returns the additions
 * that make up this variant. These include two set points over 0 to 65535 in Unit.None, dynamic
 * and two-point teach, and local teach with both key-lock and keyless modes.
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
    public sealed class O200DeviceModel201 : O200DeviceModelBase
    {
        /// <summary>
        /// Keeps no state of its own: all four dependencies go to the base unchanged, so any setup
        /// lives there.
        /// </summary>
        public O200DeviceModel201(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A new array is built on each call. The named hasTeachPointOffset sits third in the
            // SetPoint1Addition call, so the positional third argument in the other variants fills
            // that slot. TeachStateParameterAddition(true) turns on set point 2 states, matching
            // the SetPoint2Addition in this list.
            return new IDeviceModelAddition[]
            {
                new DynamicAndTwoPointTeachAddition(), new LocalTeachModeAddition(teachKeyLock: true, teachKeyless: true),
                new QTeachTimeOutAddition(), new TransmitterSignalAddition(),
                new MeasurementModeAddition(eco: true, edge: false, smartThreshold: false, noisy: false),
                new Mdc.QualityAddition(32000), new SetPoint1Addition(0, 65535, hasTeachPointOffset: true, Unit.None,
                    title: null, hasStaticTeachCommand: true),
                new SetPoint2Addition(0, 65535, Unit.None, true, false, true, null), new HysteresisAlignmentModeAddition(false),
                new TeachStateParameterAddition(true), new DeviceAccessLockAddition()
            };
        }
    }
}
