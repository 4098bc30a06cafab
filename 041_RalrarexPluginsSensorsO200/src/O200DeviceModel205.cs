/*
 * Declares the feature set for sensor variant 205. The constructor forwards its dependencies to
 * O200DeviceModelBase, and CreateModelAdditions returns the list of additions for this variant.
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
    /// <summary>
    /// Profile for variant 205. It differs from 211 in three ways: keyless local teach is off,
    /// there is no MeasurementModeAddition, and set point 1 is given explicitly as 0 to 2000 in
    /// Unit.None.
    /// </summary>
    public sealed class O200DeviceModel205 : O200DeviceModelBase
    {
        /// <summary>
        /// Adds no state; all four dependencies pass to the base as given.
        /// </summary>
        public O200DeviceModel205(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Intensity, set point 1 and quality all use 2000, and set point 1 also keeps a teach
            // point offset and a static teach command. Only the key-lock local teach mode is
            // enabled. TeachStateParameterAddition(false) leaves out set point 2 states, and no
            // SetPoint2Addition is listed. A new array is returned on every call.
            return new IDeviceModelAddition[]
            {
                new Mdc.IntensityAddition(2000),
                new SetPoint1Addition(0, 2000, true, Unit.None, title: null,
                    hasStaticTeachCommand: true),
                new Mdc.QualityAddition(2000), new DynamicAndTwoPointTeachAddition(),
                new LocalTeachModeAddition(teachKeyLock: true, teachKeyless: false), new QTeachTimeOutAddition(),
                new TransmitterSignalAddition(), new TeachStateParameterAddition(false), new DeviceAccessLockAddition()
            };
        }
    }
}
