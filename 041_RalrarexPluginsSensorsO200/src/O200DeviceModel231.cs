/*
 * Defines an O200 variant that differs from the shared base only in the additions it returns. The
 * constructor forwards its dependencies unchanged, and every signal, parameter, command and the
 * validator come from O200DeviceModelBase.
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
    public sealed class O200DeviceModel231
        : O200DeviceModelBase
    {
        #region Constructors

        public O200DeviceModel231(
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
            // Returns eight additions. The intensity, set point 1 and quality additions all
            // receive 2000, where the 233 and 237 variants pass 3000, and MeasurementModeAddition
            // gets all four flags false.
            return new IDeviceModelAddition[]
            {
                new IntensityAddition(2000),
                new SetPoint1Addition(2000, true, true),
                new QualityAddition(2000),
                new DynamicAndTwoPointTeachAddition(),
                new DigitalOutputAddition(),
                new MeasurementModeAddition(false, false, false, false),
                new TeachStateParameterAddition(false),
                new DeviceAccessLockAddition()
            };
        }
        #endregion
    }
}
