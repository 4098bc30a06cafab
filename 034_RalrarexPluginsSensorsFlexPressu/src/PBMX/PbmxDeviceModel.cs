/*
 * Defines the device model for one pressure sensor type on top of DeviceModelBase. It registers
 * the signals, commands and parameters the device exposes, and runs a factory reset through a
 * strategy object that is created on first use. Most attached parameters hold values read from the
 * device. The calculated parameters are declared with WithSourceParameter links to the parameters
 * they derive from, and some take their unit or limits from another parameter. The auto-zero
 * command, the factory-reset command and the temperature range parameters come from other sensor
 * families' namespaces through the aliases here. The only state the class keeps itself is the
 * cached reset strategy.
 */
using FactoryResetCommand = Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Commands.FactoryResetCommand;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Signals;
using System.Diagnostics.CodeAnalysis;
using AutoZeroCommand = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Commands.AutoZeroCommand;
using TemperatureMaxParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.TemperatureRangeMaxFloatParameter;
using TemperatureMinParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.TemperatureRangeMinFloatParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX
{
    /// <summary>
    /// The sensor, the sync manager, the command factory and the builder container go to the base
    /// class. The sensor and sync manager are also captured here, together with the reset strategy
    /// factory, because PerformFactoryReset uses them.
    /// </summary>
    public class PbmxDeviceModel(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory)
        : DeviceModelBase(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
        /// <summary>
        /// Stays null until the first PerformFactoryReset call. If the factory returns null, it
        /// remains null and creation is tried again on the next call.
        /// </summary>
        private IFactoryResetStrategy _factoryResetStrategy;

        /// <summary>
        /// Builds or reuses the reset strategy and hands the whole reset, with its progress
        /// reporting and command, to that strategy.
        /// </summary>
        public async Task PerformFactoryReset(StringProgress progress, IBasicResetCommand resetCommand)
        {
            // Because of ??=, the strategy is created at most once per model once the factory
            // returns a non-null value. The sensor is passed through an as-cast, so a sensor that
            // is not an IFlexSensor arrives as null. The sync engine is looked up for this sensor,
            // and this model is passed in so the strategy can work on its parameters.
            _factoryResetStrategy ??=
                factoryResetStrategyFactory.Create(sensor as IFlexSensor, variableSyncManager.GetSyncEngine(sensor), this);
            // When no strategy could be created, the method returns without resetting and without
            // raising an error.
            if (_factoryResetStrategy is not null)
            {
                await _factoryResetStrategy.PerformFactoryReset(progress, resetCommand);
            }
        }

        #region Attach Parameters
        /// <summary>
        /// The two device-specific signals are attached before the base class adds its own signals.
        /// </summary>
        protected override void AttachSignals()
        {
            AttachSignal<PressureValueSignal>();
            AttachSignal<TemperatureValueSignal>();
            base.AttachSignals();
        }

        /// <summary>
        /// Auto-zero and factory reset are the device-specific commands. They are attached before
        /// the base class commands.
        /// </summary>
        protected override void AttachCommands()
        {
            AttachCommand<AutoZeroCommand>();
            AttachCommand<FactoryResetCommand>();

            base.AttachCommands();
        }

        [SuppressMessage("Major Code Smell", "S1125:Boolean literals should not be redundant")]
        protected override void AttachParameters()
        {
            // These plain parameters have no source links. Several of them are used as sources by
            // the calculated parameters attached further down.
            AttachParameter<SerialNumberParameter>();
            AttachParameter<FirmwareVersionParameter>();
            AttachParameter<HardwareVersionParameter>();
            AttachParameter<FactoryIdentityParameter>();
            AttachParameter<TagParameter>();
            AttachParameter<SensorTypeParameter>();
            AttachParameter<OutputSignalParameter>();
            AttachParameter<PressureRangeParameter>();
            AttachParameter<KindOfPressureParameter>();
            AttachParameter<AccuracyParameter>();
            AttachParameter<PressureConnectionParameter>();
            AttachParameter<PressureConnectionMaterialParameter>();
            AttachParameter<SealTypeParameter>();
            AttachParameter<HousingMaterialParameter>();
            AttachParameter<ElectricalConnectorParameter>();
            AttachParameter<OilFillingParameter>();
            AttachParameter<ApprovalsParameter>();
            AttachParameter<DisplayTypeParameter>();
            AttachParameter<AtexParameter>();
            AttachParameter<CalibrationDayParameter>();
            AttachParameter<CalibrationMonthParameter>();
            AttachParameter<CalibrationYearParameter>();
            AttachParameter<ProductionDayParameter>();
            AttachParameter<ProductionMonthParameter>();
            AttachParameter<ProductionYearParameter>();
            AttachParameter<NominalHighPressureParameter>();
            AttachParameter<NominalLowPressureParameter>();
            AttachParameter<PressureUnitParameter>();
            AttachParameter<TemperatureUnitParameter>();
            AttachParameter<NominalHighPressureAdjustableParameter>();
            AttachParameter<NominalLowPressureAdjustableParameter>();
            AttachParameter<DampingTimeParameter>();
            AttachParameter<ActualPressureParameter>();
            AttachParameter<ActualTemperatureParameter>();
            AttachParameter<PressureExponentParameter>();
            // The calculated alarm output is derived from the nominal output signal bounds, the
            // output signal type and both calculated signal range limits. Some of these sources
            // are attached later in this method.
            AttachParameter<AlarmOutputCalculatedParameter>()
                .WithSourceParameter<NominalHighOutputSignalParameter>()
                .WithSourceParameter<NominalLowOutputSignalParameter>()
                .WithSourceParameter<OutputSignalParameter>()
                .WithSourceParameter<UpperSignalRangeLimitCalculatedParameter>()
                .WithSourceParameter<LowSignalRangeLimitCalculatedParameter>();
            // The damping possible, damping enabled and calculated damping time values are all
            // derived from the single raw damping time.
            AttachParameter<DampingPossibleParameter>().WithSourceParameter<DampingTimeParameter>();
            AttachParameter<DampingEnabledParameter>().WithSourceParameter<DampingTimeParameter>();
            AttachParameter<DampingTimeCalculatedParameter>().WithSourceParameter<DampingTimeParameter>();
            // The signal range limits take their unit from the output signal parameter instead of
            // carrying a unit of their own.
            AttachParameter<LowSignalRangeLimitParameter>().WithUnitProvidingParameter<OutputSignalParameter>();
            AttachParameter<UpperSignalRangeLimitParameter>().WithUnitProvidingParameter<OutputSignalParameter>();
            // The calculated lower limit depends on the raw upper limit as well as the raw lower
            // one, so a change to either raw limit affects it.
            AttachParameter<LowSignalRangeLimitCalculatedParameter>()
                .WithSourceParameter<LowSignalRangeLimitParameter>()
                .WithSourceParameter<OutputSignalParameter>()
                .WithSourceParameter<UpperSignalRangeLimitParameter>()
                .WithSourceParameter<NominalLowOutputSignalParameter>();
            // This mirrors the lower limit. It also reads the nominal low output, so it depends on
            // both nominal output bounds.
            AttachParameter<UpperSignalRangeLimitCalculatedParameter>()
                .WithSourceParameter<UpperSignalRangeLimitParameter>()
                .WithSourceParameter<OutputSignalParameter>()
                .WithSourceParameter<LowSignalRangeLimitParameter>()
                .WithSourceParameter<NominalHighOutputSignalParameter>()
                .WithSourceParameter<NominalLowOutputSignalParameter>();
            // The scaling factor is derived from the pressure exponent and the pressure unit.
            // Changing either one changes the factor.
            AttachParameter<PressureSignalScalingFactorParameter>()
               .WithSourceParameter<PressureExponentParameter>()
               .WithSourceParameter<PressureUnitParameter>();
            // The temperature range bounds depend on the temperature unit, so the unit setting
            // feeds into them.
            AttachParameter<TemperatureMaxParameter>().WithSourceParameter<TemperatureUnitParameter>();
            AttachParameter<TemperatureMinParameter>().WithSourceParameter<TemperatureUnitParameter>();
            // The calculated pressure is derived from the raw actual pressure, the exponent and
            // the unit.
            AttachParameter<ActualPressureCalculatedParameter>()
                .WithSourceParameter<PressureExponentParameter>()
                .WithSourceParameter<ActualPressureParameter>()
                .WithSourceParameter<PressureUnitParameter>();
            // The calculated temperature is derived from the raw actual temperature and the
            // temperature unit.
            AttachParameter<ActualTemperatureCalculatedParameter>()
                .WithSourceParameter<ActualTemperatureParameter>()
                .WithSourceParameter<TemperatureUnitParameter>();
            // The writable alarm output takes its unit from the output signal and its limits from
            // the calculated alarm output. Through that, it is bounded by the nominal outputs and
            // the calculated range limits.
            AttachParameter<AlarmOutputParameter>()
                .WithUnitProvidingParameter<OutputSignalParameter>()
                .WithLimiterProvidingParameter<AlarmOutputCalculatedParameter>();
            // The nominal output bounds also take their unit from the output signal. They feed the
            // alarm output and the range limit calculations above.
            AttachParameter<NominalHighOutputSignalParameter>().WithUnitProvidingParameter<OutputSignalParameter>();
            AttachParameter<NominalLowOutputSignalParameter>().WithUnitProvidingParameter<OutputSignalParameter>();
            AttachParameter<ZeroCorrectionPressureParameter>();
            // Zero correction is derived from the calculated nominal high and low pressures, which
            // are attached below. This builds a chain from the raw nominal pressures, through the
            // calculated values, to this parameter.
            AttachParameter<ZeroCorrectionPressureCalculatedParameter>()
                .WithSourceParameter<PressureExponentParameter>()
                .WithSourceParameter<NominalHighPressureCalculatedParameter>()
                .WithSourceParameter<NominalLowPressureCalculatedParameter>()
                .WithSourceParameter<ZeroCorrectionPressureParameter>()
                .WithSourceParameter<PressureUnitParameter>();
            // The adjustable high value depends on both the adjustable and the fixed nominal
            // bounds, each on the high and the low side.
            AttachParameter<NominalHighPressureAdjustableCalculatedParameter>()
                .WithSourceParameter<PressureExponentParameter>()
                .WithSourceParameter<NominalHighPressureCalculatedParameter>()
                .WithSourceParameter<NominalLowPressureCalculatedParameter>()
                .WithSourceParameter<NominalHighPressureAdjustableParameter>()
                .WithSourceParameter<NominalLowPressureAdjustableParameter>()
                .WithSourceParameter<PressureUnitParameter>();
            // This uses the same sources as the adjustable high value, listed in a different
            // order.
            AttachParameter<NominalLowPressureAdjustableCalculatedParameter>()
                .WithSourceParameter<PressureExponentParameter>()
                .WithSourceParameter<NominalHighPressureCalculatedParameter>()
                .WithSourceParameter<NominalLowPressureCalculatedParameter>()
                .WithSourceParameter<NominalLowPressureAdjustableParameter>()
                .WithSourceParameter<NominalHighPressureAdjustableParameter>()
                .WithSourceParameter<PressureUnitParameter>();

            // The calculated nominal pressures combine the raw value with the exponent and the
            // unit. Several parameters above use them as sources.
            AttachParameter<NominalHighPressureCalculatedParameter>()
                .WithSourceParameter<PressureExponentParameter>()
                .WithSourceParameter<NominalHighPressureParameter>()
                .WithSourceParameter<PressureUnitParameter>();

            AttachParameter<NominalLowPressureCalculatedParameter>()
                .WithSourceParameter<PressureExponentParameter>()
                .WithSourceParameter<NominalLowPressureParameter>()
                .WithSourceParameter<PressureUnitParameter>();
            // The production date is built from its separate day, month and year parameters.
            AttachParameter<ProductionDateParameter>()
                .WithSourceParameter<ProductionDayParameter>()
                .WithSourceParameter<ProductionMonthParameter>()
                .WithSourceParameter<ProductionYearParameter>();
            // The calibration date is built from day, month and year in the same way as the
            // production date.
            AttachParameter<CalibrationDateParameter>()
                .WithSourceParameter<CalibrationDayParameter>()
                .WithSourceParameter<CalibrationMonthParameter>()
                .WithSourceParameter<CalibrationYearParameter>();
            // The calculated pressure range combines the raw range with the kind of pressure.
            AttachParameter<PressureRangeParameterCalculated>()
                .WithSourceParameter<PressureRangeParameter>()
                .WithSourceParameter<KindOfPressureParameter>();
            // The calculated sensor type is derived from the raw sensor type and thirteen
            // descriptive parameters. A change to any one of them affects the result.
            AttachParameter<SensorTypeCalculatedParameter>()
                .WithSourceParameter<SensorTypeParameter>()
                .WithSourceParameter<HousingMaterialParameter>()
                .WithSourceParameter<AccuracyParameter>()
                .WithSourceParameter<KindOfPressureParameter>()
                .WithSourceParameter<OutputSignalParameter>()
                .WithSourceParameter<ElectricalConnectorParameter>()
                .WithSourceParameter<PressureConnectionParameter>()
                .WithSourceParameter<PressureConnectionMaterialParameter>()
                .WithSourceParameter<SealTypeParameter>()
                .WithSourceParameter<OilFillingParameter>()
                .WithSourceParameter<DisplayTypeParameter>()
                .WithSourceParameter<AtexParameter>()
                .WithSourceParameter<PressureRangeParameter>()
                .WithSourceParameter<ApprovalsParameter>();
        }
        #endregion
    }
}
