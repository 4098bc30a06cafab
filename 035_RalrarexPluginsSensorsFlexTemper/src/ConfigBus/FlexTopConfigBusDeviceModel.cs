/*
 * Builds the device model for a temperature sensor on top of DeviceModelBase. It registers five
 * measurement signals, three commands, one service and a long list of configuration parameters,
 * and it generates four 30-entry linearisation tables. Each Attach override calls the base version
 * first and then adds its own items. The parameter value change handler it creates stops cyclic
 * updates when a batch write starts and restarts them when the batch write finishes. Many
 * parameters take their display unit from FlexTemperatureUnitParameter rather than from a fixed
 * unit.
 */
using Autofac;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Temperature;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Signals;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using IDeviceCommandFactory = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.IDeviceCommandFactory;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus
{
    public class FlexTopConfigBusDeviceModel : DeviceModelBase
    {
        /// <summary>
        /// Set once in the constructor and used only in CreateParameterValueChangeHandler.
        /// </summary>
        private readonly IFlexParameterValueChangeHandlerFactory _flexParameterValueChangeHandlerFactory;

        /// <summary>
        /// The four lists start empty and get 30 entries each during AttachParameters. Entry i is
        /// stored at index i-1, so "Current Table Input 1" is at index 0.
        /// </summary>
        public List<LinearisationTableParameter> LinearisationTableInputParameters { get; } = new();
        public List<LinearisationTableParameter> LinearisationTableOutputParameters { get; } = new();
        public List<LinearisationTableParameter> LinearisationTableResistanceInputParameters { get; } = new();
        public List<LinearisationTableParameter> LinearisationTableResistanceOutputParameters { get; } = new();
        
        public FlexTopConfigBusDeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
            _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
        }

        /// <summary>
        /// The hooks are built here, so every handler made by this model is tied to this model's
        /// StopCyclicUpdate and StartCyclicUpdate.
        /// </summary>
        protected override IParameterValueChangeHandler CreateParameterValueChangeHandler(ISensor sensor, IVariableSyncEngine syncEngine)
        {
            var batchWriteProcessHooks = new BatchWriteProcessHooks();
            // Terminate cyclic update when batch write is in progress, otherwise a value can be overwritten during the write progress - causing invalid data states.
            batchWriteProcessHooks.AddInitializationAction(StopCyclicUpdate);
            // Re-activate cyclic update when batch write process has finished
            batchWriteProcessHooks.AddFinishingAction(StartCyclicUpdate);
            // The `as` cast passes null to the factory when the sensor does not implement
            // IFlexSensor; no exception is thrown at this point.
            return _flexParameterValueChangeHandlerFactory.Create(sensor as IFlexSensor, syncEngine, batchWriteProcessHooks);
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();
            // The 1e-3 factor with unit Ampere is the same scaling the linearisation output tables
            // use.
            AttachSignal<MeasurementCurrentSignal>().WithFactor(1e-3).WithUnit(Unit.Ampere);
            // No fixed unit is set here; FlexTemperatureUnitParameter supplies the unit for this
            // signal.
            AttachSignal<MeasurementTemperatureSignal>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachSignal<MeasurementPercentageSignal>().WithUnit(Unit.Percentage);
            AttachSignal<MeasurementMvSignal>().WithUnit(Unit.Millivolt);
            AttachSignal<MeasurementOhmSignal>().WithUnit(Unit.Ohm);
        }

        protected override void AttachCommands()
        {
            base.AttachCommands();
            AttachCommand<StartAutoCompensateCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<UserCalibrationResetCommand>();
        }

        protected override void AttachServices()
        {
            base.AttachServices();
            AttachService<FlexTopSensorTypeConfigurationService>();
        }

        /// <summary>
        /// Fixed parameters are attached first, then the four linearisation tables, then the
        /// coefficient and wire-compensation parameters.
        /// </summary>
        protected override void AttachParameters()
        {
            base.AttachParameters();
            AttachParameter<ApplicationTagParameter>().WithTitle("Long tag");
            AttachParameter<ShortTagParameter>();
            AttachParameter<DescriptionParameter>();
            AttachParameter<MessageParameter>();
            AttachParameter<UserDateYearParameter>().WithVariableId("UserDateYear");
            AttachParameter<UserDateMonthParameter>().WithVariableId("UserDateMonth");
            AttachParameter<UserDateDayParameter>().WithVariableId("UserDateDay");
            AttachParameter<ProductionDateParameter>();
            AttachParameter<PollingAddressParameter>();
            AttachParameter<LoopCurrentModeParameter>();
            AttachParameter<SensorTypeClassParameter>();
            AttachParameter<SensorTypeRtdParameter>();
            AttachParameter<SensorTypeTcParameter>();
            AttachParameter<FlexTemperatureUnitParameter>();
            AttachParameter<RtdBaseValueParameter>();
            AttachParameter<OutputTemperatureLrvParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<OutputTemperatureUrvParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            // Rtd and TC
            AttachParameter<RtdConnectionTypeParameter>();
            AttachParameter<RtdEnableWireBreakParameter>();
            AttachParameter<RtdCableResistanceParameter>();
            AttachParameter<RtdCorrectionPt1CorrectedParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<RtdCorrectionPt1UncorrectedParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<RtdCorrectionPt2CorrectedParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<RtdCorrectionPt2UncorrectedParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<RtdCorrectionPt3CorrectedParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<RtdCorrectionPt3UncorrectedParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<OutputLowerLimitParameter>();
            AttachParameter<OutputUpperLimitParameter>();
            AttachParameter<FlexDampingParameter>();
            AttachParameter<FlexAlarmValueParameter>();
            // The calculated limiter is declared with four source parameters: the sensor type
            // class, the RTD type, the TC type and the temperature unit. It is attached before the
            // two range parameters that read their limits from it.
            AttachParameter<CalculatedTemperatureLimiterParameter>().WithSourceParameter<SensorTypeClassParameter>().WithSourceParameter<SensorTypeRtdParameter>().WithSourceParameter<SensorTypeTcParameter>().WithSourceParameter<FlexTemperatureUnitParameter>();
            // The lower and upper range values take their limits from
            // CalculatedTemperatureLimiterParameter and their unit from
            // FlexTemperatureUnitParameter.
            AttachParameter<TemperatureLrvParameter>().WithLimiterProvidingParameter<CalculatedTemperatureLimiterParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<TemperatureUrvParameter>().WithLimiterProvidingParameter<CalculatedTemperatureLimiterParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            // TC
            AttachParameter<TcConnectionTypeParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<TcFixedCjcTempParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<ColdJunctionOffsetParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<EnableFastResponseParameter>();
            AttachParameter<SensorOffsetParameter>();
            AttachParameter<ResistanceOffsetParameter>();
            AttachParameter<VoltageLrvParameter>();
            AttachParameter<VoltageUrvParameter>();
            AttachParameter<ResistanceLrvParameter>();
            AttachParameter<ResistanceUrvParameter>();
            AttachParameter<LookUpTableEnableParameter>();
            AttachParameter<MvLinearisationTableLengthParameter>();
            AttachParameter<LookUpTableResistanceLengthParameter>();
            AttachParameter<OutputTemperatureLrvParameter>();
            AttachParameter<OutputTemperatureUrvParameter>();
            AttachParameter<MvInputTemperatureLrvParameter>();
            AttachParameter<MvInputTemperatureUrvParameter>();
            AttachParameter<LookUpResistanceLrvParameter>();
            AttachParameter<LookUpResistanceUrvParameter>();

            // The tables are attached after their enable, length and range parameters, and each
            // call adds 30 generated parameters to this model.
            AttachCurrentLinearisationInputParameters();
            AttachCurrentLinearisationOutputParameters();
            AttachResistanceLinearisationInputParameters();
            AttachResistanceLinearisationOutputParameters();

            AttachParameter<CoefficientAParameter>();
            AttachParameter<CoefficientBParameter>();
            AttachParameter<CoefficientCParameter>().WithUnitProvidingParameter<FlexTemperatureUnitParameter>();
            AttachParameter<WireCompensationOngoingParameter>();
        }

        /// <summary>
        /// Builds a FloatParameter with 0 as the second constructor argument, sets its format,
        /// unit, factor and title, and registers it with AddItem. The registered parameter is
        /// returned so callers can set more properties, such as Limiter. The factor defaults to 1.0
        /// and the title to null.
        /// </summary>
        internal FloatParameter AddFloatParameter(string variableId, NumberFormat numberFormat, Unit unit, double factor = 1.0, string title = null)
        {
            return AddItem(
                new FloatParameter(variableId, 0)
                {
                    NumberFormat = numberFormat,
                    Unit = unit,
                    Factor = factor,
                    Title = title
                });
        }

        /// <summary>
        /// Same as AddFloatParameter but builds a LongParameter. The table output loops call it
        /// with factor 1E-3f.
        /// </summary>
        internal LongParameter AddLongParameter(string variableId, NumberFormat numberFormat, Unit unit, double factor = 1.0, string title = null)
        {
            return AddItem(
                new LongParameter(variableId, 0)
                {
                    NumberFormat = numberFormat,
                    Unit = unit,
                    Factor = factor,
                    Title = title
                });
        }

        /// <summary>
        /// Builds 30 float parameters with ids "Current Table Input 1" to "Current Table Input 30".
        /// Each uses unit millivolt and three decimals and is limited to -500..2000. Every entry is
        /// marked for deferred write.
        /// </summary>
        private void AttachCurrentLinearisationInputParameters()
        {
            for (var i = 1; i <= 30; ++i)
            {
                var parameter = AddFloatParameter($"Current Table Input {i}", NumberFormat.ThreeDecimal, Unit.Millivolt);
                // The limiter is set after AddItem has returned the parameter, so the registered
                // item is the one that carries the limit.
                parameter.Limiter = new NumericLimiter(-500, 2000);

                LinearisationTableInputParameters.Add(new LinearisationTableParameter {Parameter = parameter, UseDeferredWrite = true});
            }
        }

        /// <summary>
        /// Builds 30 integer parameters with ids "Current Table Output 1" to "Current Table Output
        /// 30". Each uses unit Ampere, factor 1E-3f and a limit of 4..20, and is marked for
        /// deferred write.
        /// </summary>
        private void AttachCurrentLinearisationOutputParameters()
        {
            for (var i = 1; i <= 30; ++i)
            {
                var parameter = AddLongParameter($"Current Table Output {i}", NumberFormat.Integer, Unit.Ampere, 1E-3f);
                parameter.Limiter = new NumericLimiter(4, 20);

                LinearisationTableOutputParameters.Add(new LinearisationTableParameter {Parameter = parameter, UseDeferredWrite = true});
            }
        }

        /// <summary>
        /// Builds 30 float parameters with ids "Resistance Table Input 1" to "Resistance Table
        /// Input 30". Each uses unit ohm and three decimals and is limited to 0..7000. Every entry
        /// is marked for deferred write.
        /// </summary>
        private void AttachResistanceLinearisationInputParameters()
        {
            for (var i = 1; i <= 30; ++i)
            {
                var parameter = AddFloatParameter($"Resistance Table Input {i}", NumberFormat.ThreeDecimal, Unit.Ohm);
                parameter.Limiter = new NumericLimiter(0, 7000);

                LinearisationTableResistanceInputParameters.Add(new LinearisationTableParameter {Parameter = parameter, UseDeferredWrite = true});
            }
        }

        /// <summary>
        /// Builds 30 resistance-table output entries with the same unit, factor, limit and deferred
        /// write as the current-table outputs, under ids "Resistance Table Output 1" to "Resistance
        /// Table Output 30".
        /// </summary>
        private void AttachResistanceLinearisationOutputParameters()
        {
            for (var i = 1; i <= 30; ++i)
            {
                var parameter = AddLongParameter($"Resistance Table Output {i}", NumberFormat.Integer, Unit.Ampere, 1E-3f);
                parameter.Limiter = new NumericLimiter(4, 20);

                LinearisationTableResistanceOutputParameters.Add(new LinearisationTableParameter { Parameter = parameter, UseDeferredWrite = true });
            }
        }
    }
}
