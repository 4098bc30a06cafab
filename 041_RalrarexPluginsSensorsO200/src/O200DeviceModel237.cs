/*
 * Supplies the additions for another O200 variant on top of the common base. Nothing else is
 * overridden, so signals, parameters, commands and the validator all come from
 * O200DeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

namespace Ralrarex.Plugins.Sensors.O200
{
    /// <summary>
    /// Represents O200 device model
    /// </summary>
    public sealed class O200DeviceModel237
        : O200DeviceModelBase
    {
        #region Constructors

        public O200DeviceModel237(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        #endregion

        #region Overridden methods

        /// <inheritdoc />
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Has the same eight-entry shape as the 231 variant, but passes 3000 to the intensity,
            // set point 1 and quality additions. MeasurementModeAddition receives true, true,
            // false, false instead of all false.
            return new IDeviceModelAddition[]
            {
                new IntensityAddition(3000),
                new SetPoint1Addition(3000, true, true),
                new QualityAddition(3000),
                new DynamicAndTwoPointTeachAddition(),
                new DigitalOutputAddition(),
                new MeasurementModeAddition(true, true, false, false),
                new TeachStateParameterAddition(false),
                new DeviceAccessLockAddition()
            };
        }
        #endregion
    }
}
