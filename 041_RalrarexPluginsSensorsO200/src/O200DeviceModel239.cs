/*
 * Configures an O200 variant that changes both its additions and its parameter list. It returns
 * eleven additions and attaches two extra parameters, a hold time shown in milliseconds and a
 * filter mode, ahead of the base parameter set. Commands, signals and the validator come unchanged
 * from O200DeviceModelBase, and the constructor only forwards its dependencies.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

namespace Ralrarex.Plugins.Sensors.O200
{
    /// <summary>
    /// Represents O200 device model
    /// </summary>
    public sealed class O200DeviceModel239
        : O200DeviceModelBase
    {
        #region Constructors

        public O200DeviceModel239(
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
            // Returns the longest list shown, with no IntensityAddition. QualityAddition is built
            // without an argument. SetPoint2Addition takes six arguments, with a millisecond unit
            // and no title. This is the only variant that passes true to
            // TeachStateParameterAddition.
            return new IDeviceModelAddition[]
            {
                new SetPoint1Addition(
                 3000,
                 true,
                 true),
                new SetPoint2Addition(
                    0,
                    3000,
                    Unit.Millisecond,
                    true,
                    false,
                    true),
                new QualityAddition(),
                new DynamicAndTwoPointTeachAddition(),
                new DigitalOutputAddition(),
                new HysteresisAlignmentModeAddition(false),
                new MeasurementModeAddition(false, false, true, true),
                new TeachStateParameterAddition(true),
                new TransmitterSignalAddition(),
                new DistanceAddition(),
                new DeviceAccessLockAddition()
            };
        }

        /// <inheritdoc />
        protected override void AttachParameters()
        {
            // For some kind of reasons hold time unit is given in [s], but in reality it is in ms
            AttachParameter<PerturbationTimeParameter>()
                .WithTitle("Hold time")
                .WithUnit(Unit.Millisecond);
            // Only the title is set here; unlike the hold-time parameter, no unit is overridden.
            AttachParameter<ProcessValueFilterModeParameter>()
                .WithTitle("Filter mode");

            // Called last, so these two parameters are attached before the base's SSC, MDC,
            // output, LED and temperature parameters.
            base.AttachParameters();
        }
        #endregion
    }
}
