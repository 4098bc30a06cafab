/*
 * Defines a sealed O200 variant built from the shared base plus two overrides: it extends the base
 * command set with a reflector-position teach command and supplies its own list of model
 * additions. The constructor only forwards its four dependencies to O200DeviceModelBase, which
 * attaches the common signals, parameters, commands and validator.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

namespace Ralrarex.Plugins.Sensors.O200
{
    /// <summary>
    /// Represents O200 device model
    /// </summary>
    public sealed class O200DeviceModel227
        : O200DeviceModelBase
    {
        #region Constructors

        public O200DeviceModel227(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        #endregion

        #region Overridden methods

        /// <inheritdoc />
        protected override void AttachCommands()
        {
            // Runs first, so the base's factory reset and SSC1/SSC4 counter-reset commands are
            // attached before the extra teach command.
            base.AttachCommands();

            // Of the models shown, only this one adds a command beyond the base set.
            AttachCommand<TeachReflectorPositionCommand>();
        }

        /// <inheritdoc />
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Returns eight additions. Unlike the other variants shown, its set points carry
            // millimetre units and titles. The two set-point constructors take their arguments in
            // different orders: the unit is fourth for set point 1 and third for set point 2.
            return new IDeviceModelAddition[]
            {
                new AttenuationAddition(),
                new SetPoint1Addition(
                    5,
                    50,
                    false,
                    Unit.Millimeter,
                    "Switch point off",
                    false),
                new SetPoint2Addition(
                    5,
                    50,
                    Unit.Millimeter,
                    false,
                    true,
                    false,
                    "Switch point on"),
                new QualityAddition(),
                new TransmitterSignalAddition(),
                new DigitalOutputAddition(),
                new MeasurementModeAddition(
                    true,
                    false,
                    false,
                    false),
                new ExtendedSignalProcessingAddition()
            };
        }
        #endregion
    }
}
