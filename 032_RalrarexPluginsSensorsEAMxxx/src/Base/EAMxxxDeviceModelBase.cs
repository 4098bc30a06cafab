/*
 * Abstract encoder model that adds to what EncoderDeviceModelBase sets up: one electronic gear
 * addition, three measured signals and a set of encoder parameters. Each override calls its base
 * method first, so everything here is attached after the inherited items. Signals and most
 * parameters are tied to device variables through id strings. Parameters are linked by dependent
 * and source declarations, so a change to one parameter involves the others named with it.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Plugins.Sensors.EAMxxx.DeviceModelAdditions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Base
{
    /// <summary>
    /// Represents the base class for EAMxxx encoder models.
    /// </summary>
    public abstract class EAMxxxDeviceModelBase : EncoderDeviceModelBase
    {
        #region Constructors

        protected EAMxxxDeviceModelBase(ISensor sensor,
                                        IVariableSyncManager variableSyncManager,
                                        IDeviceCommandFactory deviceCommandFactory,
                                        IBuilderContainer builderContainer)
            : base(sensor,
                   variableSyncManager,
                   deviceCommandFactory,
                   builderContainer)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns only this one gear addition, bound to the "2001_Electronic Gear" variable; no
        /// base call is made, so a subclass that overrides this replaces the list rather than
        /// extending it.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => [new ElectronicGearAddition(2, 1, "2001_Electronic Gear")];

        protected override void AttachSignals()
        {
            // Inherited signals are attached first, and the three below are added to them.
            base.AttachSignals();

            // Each signal is bound to its device variable by the id passed to WithId.
            AttachSignal<SpeedValueSignal>()
                .WithId("6030_01_Speed Value");
            AttachSignal<RpmSpeedValueSignal>()
                .WithId("2118_Speed (rpm)");
            AttachSignal<PositionValueSignal>()
                .WithId("6004_Position Value");
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // The preset is limited to 0 through 4294967295, the full unsigned 32-bit range, and
            // OffsetParameter is declared as dependent on it.
            AttachParameter<PresetParameter>()
                .WithVariableId("6003_Preset Value")
                .WithMinLimit(0d)
                .WithMaxLimit(4294967295d)
                .WithDependentParameter<OffsetParameter>();

            AttachParameter<PositionParameter>()
                .WithVariableId("6004_Position Value");

            // Attached with no variable id, unlike the preset and position parameters.
            AttachParameter<SingleTurnResolutionParameter>();

            // Units per revolution and total measuring range each name the other as dependent, so
            // the link runs both ways; units per revolution also lists single-turn resolution, as
            // the operating parameters do below.
            AttachParameter<MeasuringUnitsPerRevolutionParameter>()
                .WithDependentParameter<TotalMeasuringRangeParameter>()
                .WithDependentParameter<SingleTurnResolutionParameter>();

            AttachParameter<NumberOfDistinguishableRevolutionParameter>();

            AttachParameter<TotalMeasuringRangeParameter>()
                .WithDependentParameter<MeasuringUnitsPerRevolutionParameter>();

            AttachParameter<OperatingParametersParameter>()
                .WithDependentParameter<SingleTurnResolutionParameter>();

            AttachParameter<OperatingStatusParameter>();
            AttachParameter<FeatureControlParameter>();

            AttachParameter<OffsetParameter>();

            AttachParameter<EncoderAlarmsParameter>();
            AttachParameter<EncoderSupportedAlarmsParameter>();
            AttachParameter<EncoderWarningsParameter>();
            AttachParameter<EncoderSupportedWarningsParameter>();

            // Derived rather than read from a variable id; its two sources are named by interface,
            // not concrete type.
            AttachParameter<CalculatedActiveUnitsPerRevolutionParameter>()
                .WithSourceParameter<IOperatingParametersParameter>()
                .WithSourceParameter<IMeasuringUnitsPerRevolutionParameter>();
        }

        #endregion
    }
}
