/*
 * Builds the device model for a pressure transmitter by filling the base class's attach hooks with
 * signals, commands, parameters and calculated parameters, and by adding thirty pressure points
 * and thirty current points for a linearisation table to public lists. The constructor hands the
 * sensor and sync manager to the base and builds a factory-reset strategy around this model. The
 * parameter value-change handler is created in the CreateParameterValueChangeHandler override,
 * wrapped, and kept in a field that ResetPendingChanges and Dispose later use. Batch writes
 * through that handler stop the cyclic update first and start it again when they finish.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Commands;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Signals;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH
{
    /// <summary>
    /// Pressure transmitter device model whose linearisation-table lists are filled while the
    /// parameter collections are attached.
    /// </summary>
    public class PfmhDeviceModel : DeviceModelBase
    {
        /// <summary>
        /// Built once in the constructor; PerformFactoryReset does nothing while it is null.
        /// </summary>
        private readonly IFactoryResetStrategy _factoryResetStrategy;
        /// <summary>
        /// Kept from the constructor so the value-change handler can be built later, when the base
        /// asks for it.
        /// </summary>
        private readonly IFlexParameterValueChangeHandlerFactory _flexParameterValueChangeHandlerFactory;
        /// <summary>
        /// Stays null until CreateParameterValueChangeHandler runs; it then always holds a
        /// PfmhLinearisationTableChangeHandlerWrapper, which Dispose relies on for its cast.
        /// </summary>
        private IDeferredParameterValueChangeHandler _flexParameterValueChangeHandler;

        /// <summary>
        /// Filled with the thirty pressure points ("Point 1 pressure" to "Point 30 pressure"), each
        /// a PScaleFloatParameter marked for deferred write.
        /// </summary>
        public List<LinearisationTableParameter> LinearisationTableInputParameters { get; } 
            = new List<LinearisationTableParameter>();
        /// <summary>
        /// Filled with the thirty current points ("Point 1 current" to "Point 30 current"), each a
        /// LongParameter marked for deferred write.
        /// </summary>
        public List<LinearisationTableParameter> LinearisationTableOutputParameters { get; } 
            = new List<LinearisationTableParameter>();
        /// <summary>
        /// Gets one LinearizationRawValueLongParameter for each pressure point that
        /// AddPScaleParameter creates, so thirty entries after attachment.
        /// </summary>
        public List<INumericParameter> LinearisationTableRawParameters { get; } = new List<INumericParameter>();

        public PfmhDeviceModel(
            Ralrarex.Common.Devices.ISensor sensor, 
            Ralrarex.Common.Devices.IoLink.IVariableSyncManager variableSyncManager, 
            IDeviceCommandFactory deviceCommandFactory, 
            IBuilderContainer builderContainer,
            IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
            IFlexFactoryResetStrategyFactory factoryResetStrategyFactory) : base(sensor, variableSyncManager, 
                deviceCommandFactory, builderContainer)
        {
            _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
            // The "as" cast gives null when the sensor is not an IFlexSensor, and that null goes
            // to the factory unchanged; the strategy also gets the sync engine for this sensor and
            // this model.
            _factoryResetStrategy = factoryResetStrategyFactory.Create(sensor as Ralrarex.Common.Flex.Devices.IFlexSensor,
                variableSyncManager.GetSyncEngine(sensor), this);
        }

        /// <summary>
        /// Rolls back writes still held by the deferred handler; before the handler exists there is
        /// nothing to revert, so the call just completes.
        /// </summary>
        public async Task ResetPendingChanges()
        {
            if (_flexParameterValueChangeHandler is not null)
            {
                await _flexParameterValueChangeHandler.RevertPendingChanges();
            }
        }

        /// <summary>
        /// Hands the reset to the strategy built in the constructor, passing through the caller's
        /// progress reporter and reset command.
        /// </summary>
        public async Task PerformFactoryReset(StringProgress progress, IBasicResetCommand resetCommand)
        {
            if (_factoryResetStrategy is not null)
            {
                await _factoryResetStrategy.PerformFactoryReset(progress, resetCommand);
            }
        }

        /// <summary>
        /// The wrapper is disposed before the base model; the null-conditional call covers a model
        /// whose handler was never created.
        /// </summary>
        public override void Dispose()
        {
            ((PfmhLinearisationTableChangeHandlerWrapper)_flexParameterValueChangeHandler)?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Called by the base class to get its value-change handler; the flex handler from the
        /// factory is wrapped together with this model, stored in the field, and returned, so base
        /// and this class share one instance.
        /// </summary>
        protected override IParameterValueChangeHandler CreateParameterValueChangeHandler(Ralrarex.Common.Devices.ISensor sensor, 
            Ralrarex.Common.Devices.IoLink.IVariableSyncEngine syncEngine)
        {
            var flexProcessHooks = new Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters
                .ValueChangeHandling.BatchWriteProcessHooks();
            // Initialization actions run before a batch write, so cyclic updates pause for the
            // whole batch.
            flexProcessHooks.AddInitializationAction(StopCyclicUpdate);
            // The finishing action restarts cyclic updates once the batch write ends.
            flexProcessHooks.AddFinishingAction(StartCyclicUpdate);
            _flexParameterValueChangeHandler = new PfmhLinearisationTableChangeHandlerWrapper(
                _flexParameterValueChangeHandlerFactory.Create(sensor as Ralrarex.Common.Flex.Devices.IFlexSensor, syncEngine, flexProcessHooks), this);
            return _flexParameterValueChangeHandler;
        }

        /// <summary>
        /// The base collections are attached first, then the input list and then the output list;
        /// the linearisation points look up PressureUnitParameter and
        /// CellTypeLimitsParameterCalculated with GetParameter while they are built.
        /// </summary>
        protected override void AttachParameterCollections()
        {
            base.AttachParameterCollections();
            AttachLinearisationInputParameters();
            AttachLinearisationOutputParameters();
        }

        /// <summary>
        /// Pressure is exposed as a measurement signal with a fixed id and title that takes its
        /// unit from PressureUnitParameter; temperature goes through
        /// MeasurementTemperatureConverter; the base signals are attached last.
        /// </summary>
        protected override void AttachSignals()
        {
            AttachSignal<MeasurementValueSignal>()
                .WithId("Pressure_ReadOut")
                .WithTitle("Pressure")
                .WithUnitProvidingParameter<PressureUnitParameter>();
            AttachSignal<CurrentValueSignal>();
            AttachSignal<TemperatureValueSignal>()
                .WithParameterBasedConverter(new MeasurementTemperatureConverter());
            base.AttachSignals();
        }

        /// <summary>
        /// Adds auto-zero and factory-reset commands ahead of whatever the base attaches.
        /// </summary>
        protected override void AttachCommands()
        {
            AttachCommand<AutoZeroCommand>();
            AttachCommand<FactoryResetCommand>();
            base.AttachCommands();
        }

        /// <summary>
        /// Device-backed parameters come first; each calculated parameter then lists the parameters
        /// it is derived from.
        /// </summary>
        protected override void AttachParameters()
        {
            AttachParameter<SerialNumberParameter>();
            AttachParameter<TagParameter>();
            AttachParameter<LongTagParameter>();
            AttachParameter<PollingAddressParameter>();
            AttachParameter<LoopCurrentModeParameter>();
            AttachParameter<VersionParameter>();
            AttachParameter<AccuracyParameter>();
            AttachParameter<MeasurementTypeParameter>();
            AttachParameter<ConnectionTypeParameter>();
            AttachParameter<OilFillingParameter>();
            AttachParameter<ProcessConnectionParameter>();
            AttachParameter<ConnectorTypeParameter>();
            AttachParameter<ConnectorMaterialParameter>();
            AttachParameter<AutoAdjustAlphaParameter>();
            AttachParameter<DescriptorParameter>();
            AttachParameter<MessageParameter>();
            AttachParameter<DateDayParameter>();
            AttachParameter<DateMonthParameter>();
            AttachParameter<DateYearParameter>();
            AttachParameter<PressureUnitParameter>();
            AttachParameter<TemperatureUnitParameter>();
            AttachParameter<CurrentAtHundredPercentParameter>();
            AttachParameter<CurrentAtZeroPercentParameter>();
            AttachParameter<CurrentUpperLimitParameter>();
            AttachParameter<CurrentLowLimitParameter>();
            AttachParameter<DampingParameter>();
            AttachParameter<TransmitterErrorParameter>();
            AttachParameter<LinTableUpdateStatusParameter>();
            AttachParameter<ProductCodeParameter>();
            AttachParameter<PressureAtHundredPercentLongParameter>();
            AttachParameter<CellTypeParameter>();

            // Calculated parameters
            AttachParameter<MessageCalculatedParameter>().WithSourceParameter<MessageParameter>();
            AttachParameter<TagCalculatedParameter>().WithSourceParameter<TagParameter>();
            AttachParameter<DescriptorCalculatedParameter>().WithSourceParameter<DescriptorParameter>();
            AttachParameter<LongTagCalculatedParameter>().WithSourceParameter<LongTagParameter>();
            // Derived from measurement type and cell type, and used as a source by most of the
            // pressure float parameters below and by every pressure linearisation point.
            AttachParameter<CellTypeLimitsParameterCalculated>()
                .WithSourceParameter<MeasurementTypeParameter>()
                .WithSourceParameter<CellTypeParameter>();
            AttachParameter<CellTypeStringParameterCalculated>()
                .WithSourceParameter<MeasurementTypeParameter>()
                .WithSourceParameter<CellTypeParameter>();
            AttachParameter<PressureAtHundredPercentCalculatedFloatParameter>()
                .WithSourceParameter<PressureAtHundredPercentLongParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<CellTypeLimitsParameterCalculated>()
                .WithUnitProvidingParameter<PressureUnitParameter>();
            AttachParameter<PressureAtZeroPercentLongParameter>();
            AttachParameter<PressureAtZeroPercentCalculatedFloatParameter>()
                .WithSourceParameter<PressureAtZeroPercentLongParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<CellTypeLimitsParameterCalculated>();
            AttachParameter<PressureReadOutParameter>();
            AttachParameter<PressureReadOutCalculatedParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<PressureReadOutParameter>();
            AttachParameter<PressureReadOutScaledParameter>();
            // A source may be attached further down the list, as
            // AutoAdjustBetaCalculatedFloatParameter is here and for the user-scaled read-out.
            AttachParameter<PressureReadOutScaledCalculatedParameter>()
                .WithSourceParameter<AutoAdjustBetaCalculatedFloatParameter>()
                .WithSourceParameter<PressureReadOutScaledParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<CellTypeLimitsParameterCalculated>();
            AttachParameter<PressureReadOutScaledUserParameter>();
            AttachParameter<PressureReadOutScaledUserCalculatedParameter>()
                .WithSourceParameter<AutoAdjustBetaCalculatedFloatParameter>()
                .WithSourceParameter<PressureReadOutScaledUserParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<CellTypeLimitsParameterCalculated>();
            AttachParameter<AutoAdjustBetaLongParameter>();
            AttachParameter<AutoAdjustBetaCalculatedFloatParameter>()
                .WithSourceParameter<AutoAdjustBetaLongParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<CellTypeLimitsParameterCalculated>();
            AttachParameter<TemperatureReadOutParameter>();
            AttachParameter<TemperatureReadOutCalculatedParameter>()
                .WithSourceParameter<TemperatureReadOutParameter>()
                .WithSourceParameter<TemperatureUnitParameter>();
            AttachParameter<CurrentReadOutParameter>();
            AttachParameter<TemperatureRangeMinFloatParameter>()
                .WithSourceParameter<TemperatureUnitParameter>();
            AttachParameter<TemperatureRangeMaxFloatParameter>()
                .WithSourceParameter<TemperatureUnitParameter>();
            AttachParameter<LinearizationTableEnableParameter>();
            AttachParameter<LinearizationTableEnableCalculatedParameter>().WithSourceParameter<LinearizationTableEnableParameter>();
            AttachParameter<LinearisationTableLengthParameter>();
            AttachParameter<CellPressureMinCalculatedFloatParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<CellTypeLimitsParameterCalculated>();
            AttachParameter<CellPressureMaxCalculatedFloatParameter>()
                .WithSourceParameter<PressureUnitParameter>()
                .WithSourceParameter<CellTypeLimitsParameterCalculated>();
            // Combines the scaled pressure read-out with the cell's minimum and maximum pressure;
            // the user variant below does the same for the user-scaled read-out.
            AttachParameter<DesiredPressureRangeCalculatedFloatParameter>()
                .WithSourceParameter<PressureReadOutScaledCalculatedParameter>()
                .WithSourceParameter<CellPressureMaxCalculatedFloatParameter>()
                .WithSourceParameter<CellPressureMinCalculatedFloatParameter>();
            AttachParameter<DesiredUserPressureRangeCalculatedFloatParameter>()
                .WithSourceParameter<PressureReadOutScaledUserCalculatedParameter>()
                .WithSourceParameter<CellPressureMaxCalculatedFloatParameter>()
                .WithSourceParameter<CellPressureMinCalculatedFloatParameter>();
        }

        /// <summary>
        /// Builds one pressure point in layers: a raw long parameter starting at 0, wrapped as a
        /// linearisation raw value, feeding a calculated float that also takes the pressure unit
        /// and the cell-type limits, wrapped again as the PScaleFloatParameter returned to the
        /// caller.
        /// </summary>
        internal PScaleFloatParameter AddPScaleParameter(
        string variableId, NumberFormat numberFormat, Unit unit, double factor = 1d, string title = null,
            PressureUnitParameter displayUnitParameter = null,
            ILimiterProvidingParameter limiterProvidingParameter = null)
        {
            // For point 3 of the "pressure" prefix the id is "Point 3 pressure" and this title
            // becomes "RawParameterPoint 3 pressure".
            var useParameter = new LongParameter(variableId, 0) { Title = "RawParameter" + variableId };
            var linearizationRawValueLongParameter = new LinearizationRawValueLongParameter(useParameter);
            this.LinearisationTableRawParameters.Add(linearizationRawValueLongParameter);
            // The raw wrapper is registered with the model as well as added to the raw list; the
            // calculated float in between is not passed to AddItem and is reached through the
            // result.
            AddItem(linearizationRawValueLongParameter);
            var plongCalc = new CalculatedFloatParameter();
            plongCalc.AddSourceParameter(linearizationRawValueLongParameter);
            // Both look-ups need these parameters to be present in the model when the point is
            // built.
            plongCalc.AddSourceParameter(GetParameter<PressureUnitParameter>());
            plongCalc.AddSourceParameter(GetParameter<CellTypeLimitsParameterCalculated>());

            // The title is the plain variable id, such as "Point 3 pressure", and the format is
            // General whatever the caller passed.
            var result = new PScaleFloatParameter(plongCalc) { Title = variableId, NumberFormat = NumberFormat.General };

            return AddItem(result);
        }

        /// <summary>
        /// Creates a long parameter starting at 0 that copies the given format, unit, factor, title
        /// and limiter, registers it with AddItem and returns it.
        /// </summary>
        internal LongParameter AddLongParameter(
        string variableId, NumberFormat numberFormat, Unit unit, double factor = 1d, string title = null,
            ILimiterProvidingParameter limiterProvidingParameter = null)
        {
            var result = new LongParameter(variableId, 0)
            {
                NumberFormat = numberFormat,
                Unit = unit,
                Factor = factor,
                Title = title,
                LimiterProvidingParameter = limiterProvidingParameter
            };
            return AddItem(result);
        }

        void AttachLinearisationInputParameters()
        {
            // The input points pass no limiter and no unit parameter.
            AttachPressureLinearizationParameters("pressure", LinearisationTableInputParameters, null, null);
        }

        void AttachLinearisationOutputParameters()
        {
            // The output points are current values and get PressureUnitParameter passed as their
            // unit-providing parameter.
            AttachCurrentLinearizationParameters("current", LinearisationTableOutputParameters,
                null, GetParameter<PressureUnitParameter>());
        }

        /// <summary>
        /// Runs i from 1 to 30 inclusive, so thirty points named "Point 1 current" to "Point 30
        /// current" are appended to the target list in order.
        /// </summary>
        private void AttachCurrentLinearizationParameters(string labelPrefix,
            List<LinearisationTableParameter> targetList,
            ILimiterProvidingParameter limiterProvidingParameter,
            PressureUnitParameter unitProvidingParameter = null)
        {
            for (int i = 1; i <= 30; i++)
            {
                // Each point is stored in milliamperes with factor 0.001, and no title is given,
                // so the title stays null.
                var linTable = AddLongParameter($"Point {i} {labelPrefix}",
                NumberFormat.General,
                Unit.Milliampere,
                0.001f,
                limiterProvidingParameter: limiterProvidingParameter);
                // UseDeferredWrite marks the point for the deferred handler, so changes wait in
                // the handler until written or reverted by ResetPendingChanges.
                targetList.Add(new LinearisationTableParameter()
                {
                    Parameter = linTable,
                    UseDeferredWrite = true
                });
            }
        }
        /// <summary>
        /// Same loop of thirty points as the current version, but each point is built by
        /// AddPScaleParameter, so every pressure point also adds a raw entry to
        /// LinearisationTableRawParameters.
        /// </summary>
        void AttachPressureLinearizationParameters(string labelPrefix,
            List<LinearisationTableParameter> targetList,
            ILimiterProvidingParameter limiterProvidingParameter,
            PressureUnitParameter unitProvidingParameter = null)
        {
            for (int i = 1; i <= 30; i++)
            {
                var linTable = AddPScaleParameter($"Point {i} {labelPrefix}",
                NumberFormat.General,
                Unit.Milliampere,
                0.001f,
                limiterProvidingParameter: limiterProvidingParameter,
                displayUnitParameter: unitProvidingParameter);
                // Each entry is marked for deferred write in the same way as the current points.
                targetList.Add(new LinearisationTableParameter()
                {
                    Parameter = linTable,
                    UseDeferredWrite = true
                });
            }
        }
    }
}
