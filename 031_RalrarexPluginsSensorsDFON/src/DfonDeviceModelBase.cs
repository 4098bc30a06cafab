/*
 * Builds the DFON device model on top of DeviceModelBase by registering its signals, a
 * factory-reset command, many display, range, alarm and relay parameters, and two linearisation
 * tables through the base builder methods. The signal and command overrides add their own items
 * and then call the base version. AttachParameterCollections lets the base run first and then
 * builds two tables of 30 long parameters each, stored in the public lists. The value-change
 * handler the base asks for is kept in a field, so ResetPendingChanges can later revert its
 * pending writes. Batch writes stop cyclic updates for their duration through process hooks, and
 * factory resets go to a strategy built only by the sensor-aware constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

namespace Ralrarex.Plugins.Sensors.DFON
{
    /// <summary>
    /// Abstract base for concrete DFON models; subclasses get all of the signal, command and
    /// parameter registration below through the overridden Attach methods.
    /// </summary>
    public abstract class DfonDeviceModelBase : DeviceModelBase
    {
        /// <summary>
        /// Filled by AttachLinearisationInputParameters with 30 entries, "Input Value 1" to "Input
        /// Value 30", in index order; each call appends and nothing here clears the list.
        /// </summary>
        public List<LinearisationTableParameter> LinearisationTableInputParameters { get; } = new List<LinearisationTableParameter>();
        /// <summary>
        /// Filled the same way with "Output Value 1" to "Output Value 30"; unlike the input table,
        /// these entries take their unit from DisplayOutputUnitParameter.
        /// </summary>
        public List<LinearisationTableParameter> LinearisationTableOutputParameters { get; } = new List<LinearisationTableParameter>();
        /// <summary>
        /// Settable from outside; this class does not assign it, so it holds whatever a caller or
        /// subclass puts there.
        /// </summary>
        public ParameterCollection CustomUnitCollection { get; set; }
        
        /// <summary>
        /// Shared scale for the measurement and temperature signals, the menu timeout, the
        /// input/output range ends, the alarm limits and the relay points. Because it is a const,
        /// callers in other assemblies compile its value in, so changing it means rebuilding them
        /// too.
        /// </summary>
        public const double LoopCurrentScaleFactor = 0.001;
        
        /// <summary>
        /// Set only by the sensor-aware constructor; stays null with the other constructor, and
        /// PerformFactoryReset then does nothing.
        /// </summary>
        private readonly IFactoryResetStrategy _factoryResetStrategy;
        private readonly IFlexParameterValueChangeHandlerFactory _flexParameterValueChangeHandlerFactory;
        /// <summary>
        /// Not readonly because it is assigned later, when the base calls
        /// CreateParameterValueChangeHandler; until then ResetPendingChanges has nothing to revert.
        /// </summary>
        private IDeferredParameterValueChangeHandler _flexParameterValueChangeHandler;
        /// <summary>
        /// Null when the model is built with the constructor that takes no sensor.
        /// </summary>
        protected readonly ISensor _sensor;

        /// <summary>
        /// Sensorless constructor: it keeps only the handler factory, so _sensor and
        /// _factoryResetStrategy stay null and factory reset becomes a no-op.
        /// </summary>
        protected DfonDeviceModelBase(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
            _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
        }

        /// <summary>
        /// Sensor-aware constructor, which also builds the factory-reset strategy for this sensor.
        /// </summary>
        protected DfonDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory, IFlexFactoryResetStrategyFactory factoryResetStrategyFactory)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
            _sensor = sensor;
            _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
            // The "as" cast gives null if the sensor is not an IFlexSensor, and the strategy gets
            // that null. The sync engine comes from the same manager passed to the base, and the
            // model hands itself over before any subclass constructor body has run.
            _factoryResetStrategy = factoryResetStrategyFactory.Create(sensor as IFlexSensor, variableSyncManager.GetSyncEngine(sensor), this);
        }

        /// <summary>
        /// Reverts writes that the deferred handler is still holding. If the base has not yet asked
        /// for a handler, the method finishes at once without doing anything.
        /// </summary>
        public async Task ResetPendingChanges()
        {
            if (_flexParameterValueChangeHandler != null)
            {
                await _flexParameterValueChangeHandler.RevertPendingChanges();
            }
        }

        /// <summary>
        /// Passes progress reporting and the reset command on to the strategy. Models built without
        /// a sensor have no strategy, so the call just completes.
        /// </summary>
        public async Task PerformFactoryReset(StringProgress progress, IBasicResetCommand resetCommand)
        {
            if (_factoryResetStrategy != null)
            {
                await _factoryResetStrategy.PerformFactoryReset(progress, resetCommand);
            }
        }

        /// <summary>
        /// Called by the base to get its value-change handler. The flex factory builds the handler
        /// with hooks that stop cyclic updates before a batch write starts and start them again
        /// after it finishes, so polling does not run during the write.
        /// </summary>
        protected override IParameterValueChangeHandler CreateParameterValueChangeHandler(ISensor sensor, IVariableSyncEngine syncEngine)
        {
            // The hooks must be fully set up before the factory receives them; the handler only
            // sees the actions added here.
            var processHooks = new BatchWriteProcessHooks();
            processHooks.AddInitializationAction(StopCyclicUpdate);
            processHooks.AddFinishingAction(StartCyclicUpdate);

            // Kept in the field as well as returned, because ResetPendingChanges needs the same
            // instance to revert its deferred changes. A non-flex sensor reaches the factory as
            // null through the "as" cast.
            _flexParameterValueChangeHandler = _flexParameterValueChangeHandlerFactory.Create(sensor as IFlexSensor, syncEngine, processHooks);
            
            return _flexParameterValueChangeHandler;
        }

        /// <summary>
        /// Registers the three DFON signals first and then lets the base add its own.
        /// </summary>
        protected override void AttachSignals()
        {
            // Display value, scaled by LoopCurrentScaleFactor. Scaled values go through
            // GetInvalidValueFuncFor, so any magnitude of 123456.789 or more is shown as NaN.
            AttachSignal<MeasurementValueSignal>()
                .WithFactor(LoopCurrentScaleFactor)
                .WithId("Display_Value")
                .WithNaNThresholdForScaledValue(GetInvalidValueFuncFor);
            // Loop current needs only its id; scaling and format come from the signal type's
            // defaults.
            AttachSignal<OutputCurrentSignal>()
                .WithId("Loop_Current");
            // Temperature in Celsius with five decimals. It uses the same factor and the same NaN
            // check as the display value.
            AttachSignal<TemperatureSignal>()
                .WithUnit(Unit.Celsius)
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithId("Display_Temperature")
                .WithNaNThresholdForScaledValue(GetInvalidValueFuncFor);
            
            base.AttachSignals();
        }

        protected override void AttachCommands()
        {
            // Factory reset is sent by writing 0x00 to the "Factory Reset" variable.
            AttachCommand<FactoryResetCommand>()
                .WithVariableId("Factory Reset")
                .WithValue(0x00); 
            
            base.AttachCommands();
        }

        /// <summary>
        /// Registers every DFON parameter. Source, limiter and unit-provider parameters are
        /// referred to by type, so they are found by type rather than by their position in this
        /// list. This override does not call base.AttachParameters.
        /// </summary>
        protected override void AttachParameters()
        {
            AttachParameter<AttachedInstrumentParameter>();
            
            AttachParameter<DataDisplayModeParameter>();
            
            AttachParameter<ApplicationTagParameter>();
            
            // The raw user date is followed by three calculated day, month and year parameters.
            AttachParameter<UserDateParameter>();
            AttachParameter<CalculatedUserDateDayParameter>();
            AttachParameter<CalculatedUserDateMonthParameter>();
            AttachParameter<CalculatedUserDateYearParameter>();

            AttachParameter<SerialNumberParameter>();
            
            // Production date is stored as separate year, month and day parameters, plus one
            // calculated parameter.
            AttachParameter<ProductionDateYearParameter>();
            AttachParameter<ProductionDateMonthParameter>();
            AttachParameter<ProductionDateDayParameter>();
            AttachParameter<ProductionDateCalculatedParameter>();
            
            // Display layout maps device codes to states in two ranges, 20 to 31 and 2304 to 2310.
            // These states replace the parameter's defaults for this device.
            AttachParameter<DisplayLayoutParameter>()
                .WithVariableId("MainSourceId")
                .WithOverwritingStates(
                [
                    new DeviceState(20, DisplayLayoutParameter.States.UnittWithDescription),
                    new DeviceState(21, DisplayLayoutParameter.States.Tag35CharWithDescription),
                    new DeviceState(22, DisplayLayoutParameter.States.DevDescWithTag),
                    new DeviceState(23, DisplayLayoutParameter.States.DescrWithTag),
                    new DeviceState(24, DisplayLayoutParameter.States.MessageWithTag),
                    new DeviceState(25, DisplayLayoutParameter.States.DateWithMessage),
                    new DeviceState(26, DisplayLayoutParameter.States.TagWithUserDate),
                    new DeviceState(27, DisplayLayoutParameter.States.MessWithDescrip),
                    new DeviceState(28, DisplayLayoutParameter.States.MessWithDevDesc),
                    new DeviceState(29, DisplayLayoutParameter.States.DescrWithDate),
                    new DeviceState(30, DisplayLayoutParameter.States.DevDescWithDate),
                    new DeviceState(31, DisplayLayoutParameter.States.DevDescWithDescr),
                    
                    new DeviceState(2304, DisplayLayoutParameter.States.LargeValueWithTag),
                    new DeviceState(2305, DisplayLayoutParameter.States.LargeValueWithUnit),
                    new DeviceState(2306, DisplayLayoutParameter.States.Value),
                    new DeviceState(2307, DisplayLayoutParameter.States.ValueWithTag),
                    new DeviceState(2308, DisplayLayoutParameter.States.ValueWithBargraph),
                    new DeviceState(2309, DisplayLayoutParameter.States.ValueWithBargraphAndUnit),
                    new DeviceState(2310, DisplayLayoutParameter.States.ValueWithUnit)
                ]);
            
            // Backlight intensity has just one state, Value, at device code 140.
            AttachParameter<BacklightIntensityParameter>()
                .WithVariableId("Backlight intensity")
                .WithState(140, BacklightIntensityParameter.States.Value);
            
            // Display language maps four device codes to states. Only French has the extra
            // "French" label.
            AttachParameter<DisplayLanguageParameter>()
                .WithVariableId("Display language")
                .WithOverwritingStates(
                [
                    new DeviceState(1033, DisplayLanguageParameter.States.AmericanEnglish),
                    new DeviceState(1031, DisplayLanguageParameter.States.German),
                    new DeviceState(1030, DisplayLanguageParameter.States.MetricSystem),
                    new DeviceState(1036, DisplayLanguageParameter.States.French, "French")
                ]);
            
            // The menu timeout uses the current scale factor with two decimals.
            AttachParameter<DisplayMenuTimeoutParameter>()
                .WithVariableId("Menu timeout")
                .WithTitle("Menu timeout")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.TwoDecimal);
            
            // The calculated min and max limits are attached just before the input range ends,
            // which use them as limiters.
            AttachParameter<CalculatedInputMinLimitParameter>();
            AttachParameter<CalculatedInputMaxLimitParameter>();
            // Input 0% and Input 100% are scaled, shown with five decimals, and kept within the
            // bounds given by their matching calculated limit parameter.
            AttachParameter<InputCurrentMinParameter>()
                .WithVariableId("Input 0%")
                .WithTitle("Input 0%")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithLimiterProvidingParameter<CalculatedInputMinLimitParameter>();
            AttachParameter<InputCurrentMaxParameter>()
                .WithVariableId("Input 100%")
                .WithTitle("Input 100%")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithLimiterProvidingParameter<CalculatedInputMaxLimitParameter>();
            
            AttachParameter<OutputDampingParameter>()
                .WithVariableId("Damping")
                .WithTitle("Damping")
                .WithNumberFormat(NumberFormat.TwoDecimal);
            
            // The table enable and length parameters control the two 30-entry linearisation tables
            // that AttachParameterCollections builds.
            AttachParameter<LinearizationTableEnableParameter>();
            AttachParameter<LinearisationTableLengthParameter>();
            
            AttachParameter<DisplayPassKeyEnableParameter>()
                .WithVariableId("Password enabled")
                .WithTitle("Password protection");
            // The password is shown as an integer, and its enable flag is the parameter just
            // above.
            AttachParameter<DisplayPasskeyParameter>()
                .WithVariableId("Password")
                .WithTitle("Password")
                .WithNumberFormat(NumberFormat.Integer);

            // Display 0% and Display 100% take their unit from DisplayOutputUnitParameter, so
            // their unit follows that parameter rather than being fixed.
            AttachParameter<OutputCurrentMinParameter>()
                .WithVariableId("Display 0%")
                .WithTitle("Display 0%")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithUnitProvidingParameter<DisplayOutputUnitParameter>();
            AttachParameter<OutputCurrentMaxParameter>()
                .WithVariableId("Display 100%")
                .WithTitle("Display 100%")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithUnitProvidingParameter<DisplayOutputUnitParameter>();

            // Zero to three decimals use the enum's own integer as the device code. "floating"
            // uses the explicit code 241 instead.
            AttachParameter<DisplayMaxDecimalsParameter>()
                .WithVariableId("Display decimals")
                .WithTitle("Display decimals")
                .WithOverwritingStates(
                [
                    new DeviceState((int)DisplayMaxDecimalsParameter.States.Zero, DisplayMaxDecimalsParameter.States.Zero, "no decimals"),
                    new DeviceState((int)DisplayMaxDecimalsParameter.States.One, DisplayMaxDecimalsParameter.States.One, "1 decimals"),
                    new DeviceState((int)DisplayMaxDecimalsParameter.States.Two, DisplayMaxDecimalsParameter.States.Two, "2 decimals"),
                    new DeviceState((int)DisplayMaxDecimalsParameter.States.Three, DisplayMaxDecimalsParameter.States.Three, "3 decimals"),
                    new DeviceState(241, DisplayMaxDecimalsParameter.States.Floating, "floating")
                ]);

            AttachParameter<DisplayOutputUnitParameter>();

            AttachParameter<OutputDisplayModeParameter>();

            // Five custom unit range parameters are attached without extra configuration.
            AttachParameter<CustomUnitRange1Parameter>();
            AttachParameter<CustomUnitRange2Parameter>();
            AttachParameter<CustomUnitRange3Parameter>();
            AttachParameter<CustomUnitRange4Parameter>();
            AttachParameter<CustomUnitRange5Parameter>();
            
            // The raw warning and error limits have a fixed milliampere unit, the current scale
            // factor and five decimals.
            AttachParameter<DisplayWarningLowLimitParameter>()
                .WithUnit(Unit.Milliampere)
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal);
            AttachParameter<DisplayWarningHighLimitParameter>()
                .WithUnit(Unit.Milliampere)
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal);
            AttachParameter<DisplayErrorLowLimitParameter>()
                .WithUnit(Unit.Milliampere)
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal);
            AttachParameter<DisplayErrorHighLimitParameter>()
                .WithUnit(Unit.Milliampere)
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal);
            
            AttachParameter<VirtualWarningsEnableParameter>();
            // The calculated warning enable depends on all four raw limits and on the virtual
            // enable flag.
            AttachParameter<CalculatedWarningsEnableParameter>()
                .WithSourceParameter<DisplayErrorHighLimitParameter>()
                .WithSourceParameter<DisplayErrorLowLimitParameter>()
                .WithSourceParameter<DisplayWarningLowLimitParameter>()
                .WithSourceParameter<DisplayWarningHighLimitParameter>()
                .WithSourceParameter<VirtualWarningsEnableParameter>();
            // Each calculated limit has six sources: both input range ends, both display range
            // ends, the display unit, and its own raw limit. The three parameters after this one
            // follow the same pattern with their own matching raw limit.
            AttachParameter<CalculatedDisplayWarningLowLimitParameter>()
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithSourceParameter<InputCurrentMinParameter>()
                .WithSourceParameter<InputCurrentMaxParameter>()
                .WithSourceParameter<OutputCurrentMinParameter>()
                .WithSourceParameter<OutputCurrentMaxParameter>()
                .WithSourceParameter<DisplayOutputUnitParameter>()
                .WithSourceParameter<DisplayWarningLowLimitParameter>();
            AttachParameter<CalculatedDisplayWarningHighLimitParameter>()
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithSourceParameter<InputCurrentMinParameter>()
                .WithSourceParameter<InputCurrentMaxParameter>()
                .WithSourceParameter<OutputCurrentMinParameter>()
                .WithSourceParameter<OutputCurrentMaxParameter>()
                .WithSourceParameter<DisplayOutputUnitParameter>()
                .WithSourceParameter<DisplayWarningHighLimitParameter>();
            AttachParameter<CalculatedDisplayErrorLowLimitParameter>()
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithSourceParameter<InputCurrentMinParameter>()
                .WithSourceParameter<InputCurrentMaxParameter>()
                .WithSourceParameter<OutputCurrentMinParameter>()
                .WithSourceParameter<OutputCurrentMaxParameter>()
                .WithSourceParameter<DisplayOutputUnitParameter>()
                .WithSourceParameter<DisplayErrorLowLimitParameter>();
            AttachParameter<CalculatedDisplayErrorHighLimitParameter>()
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithSourceParameter<InputCurrentMinParameter>()
                .WithSourceParameter<InputCurrentMaxParameter>()
                .WithSourceParameter<OutputCurrentMinParameter>()
                .WithSourceParameter<OutputCurrentMaxParameter>()
                .WithSourceParameter<DisplayOutputUnitParameter>()
                .WithSourceParameter<DisplayErrorHighLimitParameter>();
            
            // Backlight colour maps device codes 1, 2 and 4 to its three states.
            AttachParameter<BacklightColorParameter>()
                .WithVariableId("BacklightColor")
                .WithOverwritingStates(
                [
                    new DeviceState(1, BacklightColorParameter.States.Allpurpose),
                    new DeviceState(2, BacklightColorParameter.States.Activity),
                    new DeviceState(4, BacklightColorParameter.States.Plant)
                ]);
            // The four indication parameters each get their own copy of the shared indication
            // table from GetDisplayIndicationStates.
            AttachParameter<DisplayLowErrorIndicationParameter>()
                .WithVariableId("ErrorModeLow")
                .WithOverwritingStates(GetDisplayIndicationStates());
            AttachParameter<DisplayHighErrorIndicationParameter>()
                .WithVariableId("ErrorModeHigh")
                .WithOverwritingStates(GetDisplayIndicationStates());
            AttachParameter<DisplayLowWarningIndicationParameter>()
                .WithVariableId("WarningModeLow")
                .WithOverwritingStates(GetDisplayIndicationStates());
            AttachParameter<DisplayHighWarningIndicationParameter>()
                .WithVariableId("WarningModeHigh")
                .WithOverwritingStates(GetDisplayIndicationStates());
            // The four colour parameters each get their own copy of the six-entry colour table
            // from GetBacklightIndicationStates.
            AttachParameter<DisplayLowErrorColorParameter>()
                .WithVariableId("ErrorBackLow")
                .WithOverwritingStates(GetBacklightIndicationStates());
            AttachParameter<DisplayHighErrorColorParameter>()
                .WithVariableId("ErrorBackHigh")
                .WithOverwritingStates(GetBacklightIndicationStates());
            AttachParameter<DisplayLowWarningColorParameter>()
                .WithVariableId("WarningBackLow")
                .WithOverwritingStates(GetBacklightIndicationStates());
            AttachParameter<DisplayHighWarningColorParameter>()
                .WithVariableId("WarningBackHigh")
                .WithOverwritingStates(GetBacklightIndicationStates());
            // These user messages for the low and high limits are also the sources for the
            // calculated error indications further down.
            AttachParameter<DisplayLowLimitMessageParameter>()
                .WithVariableId("Custom_Error_Message_Low")
                .WithTitle("User low message");
            AttachParameter<DisplayHighLimitMessageParameter>()
                .WithVariableId("Custom_Error_Message_High")
                .WithTitle("User high message");
            
            // The relay feature flag and the two relay modes are attached ahead of their set and
            // reset points.
            AttachParameter<RelayFeatureEnabledParameter>();
            AttachParameter<RelayMode1Parameter>();
            AttachParameter<RelayMode2Parameter>();

            // Each relay has a set point (S) and a reset point (R). All four points are scaled,
            // shown with five decimals, and use the display unit.
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithVariableId("Relay_Set_1")
                .WithTitle("Relay 1 set point (S)")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithUnitProvidingParameter<DisplayOutputUnitParameter>();
            AttachParameter<Ssc1SetPoint2Parameter>()
                .WithVariableId("Relay_Reset_1")
                .WithTitle("Relay 1 reset point (R)")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithUnitProvidingParameter<DisplayOutputUnitParameter>();
            
            AttachParameter<Ssc2SetPoint1Parameter>()
                .WithVariableId("Relay_Set_2")
                .WithTitle("Relay 2 set point (S)")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithUnitProvidingParameter<DisplayOutputUnitParameter>();
            AttachParameter<Ssc2SetPoint2Parameter>()
                .WithVariableId("Relay_Reset_2")
                .WithTitle("Relay 2 reset point (R)")
                .WithFactor(LoopCurrentScaleFactor)
                .WithNumberFormat(NumberFormat.FiveDecimal)
                .WithUnitProvidingParameter<DisplayOutputUnitParameter>();

            // The input limit depends on Input 0% and Input 100%. It is the limiter given to every
            // input table entry.
            AttachParameter<LinearisationInputLimitParameter>()
                .WithSourceParameter<InputCurrentMinParameter>()
                .WithSourceParameter<InputCurrentMaxParameter>();
            // The output limit depends on Display 0% and Display 100%. It is the limiter given to
            // every output table entry.
            AttachParameter<LinearisationOutputLimitParameter>()
                .WithSourceParameter<OutputCurrentMinParameter>()
                .WithSourceParameter<OutputCurrentMaxParameter>();
            
            // Each calculated error indication depends only on its matching user message
            // parameter.
            AttachParameter<DisplayLowErrorIndicationCalculatedParameter>()
                .WithSourceParameter<DisplayLowLimitMessageParameter>();
            AttachParameter<DisplayHighErrorIndicationCalculatedParameter>()
                .WithSourceParameter<DisplayHighLimitMessageParameter>();

            AttachParameter<LicenseKeyCalculatedParameter>();
        }

        /// <summary>
        /// The base collections come first. The two tables then look up
        /// LinearisationInputLimitParameter, LinearisationOutputLimitParameter and
        /// DisplayOutputUnitParameter, which are all registered in AttachParameters.
        /// </summary>
        protected override void AttachParameterCollections()
        {
            base.AttachParameterCollections();
            
            AttachLinearisationInputParameters();
            AttachLinearisationOutputParameters();
        }

        /// <summary>
        /// Builds a LongParameter from the given settings, registers it through AddItem and returns
        /// what AddItem returns. Factor defaults to 1, and title, unit provider and limiter default
        /// to null.
        /// </summary>
        internal LongParameter AddLongParameter(string variableId, NumberFormat numberFormat, Unit unit, double factor = 1, string title = null, DisplayOutputUnitParameter displayOutputUnitParameter = null, ILimiterProvidingParameter limiterProvidingParameter = null)
        {
            // The LongParameter is created with 0 as its second constructor argument, and its
            // properties are set in the initializer before AddItem sees it.
            return AddItem(new LongParameter(variableId, 0)
            {
                NumberFormat = numberFormat,
                Unit = unit,
                Factor = factor,
                Title = title,
                UnitProvidingParameter = displayOutputUnitParameter,
                LimiterProvidingParameter = limiterProvidingParameter
            });
        }
        
        /// <summary>
        /// Used as the NaN threshold for scaled signal values. The check is strict, so 20.5 and
        /// -20.5 pass through, while 123456.789, -200000 and NaN all return NaN, because a
        /// comparison with NaN is false.
        /// </summary>
        private double GetInvalidValueFuncFor(double value)
        {
            return Math.Abs(value) < 123456.789 ? value : double.NaN;
        }

        /// <summary>
        /// Adds 30 milliampere long parameters with five decimals and factor 0.001. Their ids are
        /// the prefix, a space and the index from 1 to 30, for example "Output Value 7". Each one
        /// gets the limiter and is wrapped in a table entry that is appended to targetList.
        /// </summary>
        private void AttachLinearisationParameters(string labelPrefix, List<LinearisationTableParameter> targetList, ILimiterProvidingParameter limiterProvidingParameter, DisplayOutputUnitParameter displayOutputUnitParameter = null)
        {
            const int linearisationTableParameterCount = 30;
            for (var i = 1; i <= linearisationTableParameterCount; i++)
            {
                var variable = AddLongParameter($"{labelPrefix} {i}", NumberFormat.FiveDecimal, Unit.Milliampere, 0.001f, displayOutputUnitParameter:displayOutputUnitParameter);
                // The limiter is set after creation, because AddLongParameter is called here
                // without its limiter argument.
                variable.LimiterProvidingParameter = limiterProvidingParameter;

                // Every table entry is marked for deferred write, so edits to it go through the
                // deferred handling rather than being written at once.
                targetList.Add(new LinearisationTableParameter
                {
                    Parameter = variable,
                    UseDeferredWrite = true,
                });
            }
        }
        
        private void AttachLinearisationInputParameters()
        {
            // The input table has no unit provider, so its entries stay fixed in milliamperes.
            AttachLinearisationParameters("Input Value", LinearisationTableInputParameters, GetParameter<LinearisationInputLimitParameter>());
        }

        private void AttachLinearisationOutputParameters()
        {
            // The output table passes DisplayOutputUnitParameter, so its entries show the same
            // unit as the display range.
            AttachLinearisationParameters("Output Value", LinearisationTableOutputParameters, GetParameter<LinearisationOutputLimitParameter>(), GetParameter<DisplayOutputUnitParameter>());
        }

        /// <summary>
        /// Each device code is the enum member's own integer, so the codes follow the enum values.
        /// Only ErrorDetails gets a label, "Error details". The collection expression makes a new
        /// list on each call, so the four callers do not share one instance.
        /// </summary>
        private static List<DeviceState> GetDisplayIndicationStates()
        {
            return
            [
                new DeviceState((int)DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.None, DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.None),
                new DeviceState((int)DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.ErrorDetails, DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.ErrorDetails, "Error details"),
                new DeviceState((int)DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.Indicator, DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.Indicator),
                new DeviceState((int)DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.IndicatorWithTag, DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.IndicatorWithTag),
                new DeviceState((int)DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.IndicatorWithUnit, DisplayNotificationIndicatorParameterBase.DisplayIndicationParameterStates.IndicatorWithUnit)
            ];
        }

        /// <summary>
        /// The six colour states use explicit device codes rather than enum casts. A new list is
        /// built on each call, the same as for the indication table.
        /// </summary>
        private static List<DeviceState> GetBacklightIndicationStates()
        {
            return
            [
                new DeviceState(1, DisplayNotificationParameterBase.DisplayColorParameterStates.Violet),
                new DeviceState(2, DisplayNotificationParameterBase.DisplayColorParameterStates.Red),
                new DeviceState(4, DisplayNotificationParameterBase.DisplayColorParameterStates.Rosa),
                new DeviceState(17, DisplayNotificationParameterBase.DisplayColorParameterStates.Amber),
                new DeviceState(18, DisplayNotificationParameterBase.DisplayColorParameterStates.Orange),
                new DeviceState(20, DisplayNotificationParameterBase.DisplayColorParameterStates.Yellow)
            ];
        }
    }
}
