/*
 * Builds the device model for a temperature transmitter with thermocouple and millivolt inputs: it
 * attaches parameters, three measurement signals, a temperature table service and two 30-point
 * linearisation tables (millivolt inputs, milliampere outputs). Initialize subscribes three
 * handlers to five parameters, and Dispose removes the same subscriptions. A change of input
 * signal or sensor type recomputes TMin/TMax, a range change asks the table service to rebuild its
 * tables, and a linearisation change prepares millivolt mode. All three handlers return at once
 * while the inherited _downloadInProcess flag is set, so values arriving during a download trigger
 * no recalculation.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

using Param = Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class FlexTop2203DeviceModel : FlexTopSlimDeviceModelBase
    {
        /// <summary>
        /// Keeps the sensor-type handler idle until input signal or sensor type has been synced
        /// with the device once; after it is set it is never cleared, so later changes always go
        /// through.
        /// </summary>
        bool _initialReadingProcessed = false;

        /// <summary>
        /// Filled by AttachInputParameters with 30 entries, in index order, each marked for
        /// deferred write.
        /// </summary>
        public List<LinearisationTableParameter> LinearisationTableInputParameters { get; } = new();
        /// <summary>
        /// Filled by AttachOutputParameters with 30 entries in the same order as the input list, so
        /// index i of both lists forms one table point.
        /// </summary>
        public List<LinearisationTableParameter> LinearisationTableOutputParameters { get; } = new();

        public FlexTop2203DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager,
                   IDeviceCommandFactory deviceCommandFactory, Common.SensorPlugin.DeviceLayer.DeviceModel.Containers.IBuilderContainer builderContainer,
                   IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory)
        {
        }

        public override void Initialize()
        {
            // The five parameters fetched below must have been attached in AttachParameters, or
            // GetParameter has nothing to return for them.
            base.Initialize();

            var imput = GetParameter<Param.InputSignalParameter>();
            var sensorType = GetParameter<Param.SensorTypeParameter>();
            var tMin = GetParameter<TMinParameter>();
            var tMax = GetParameter<TMaxParameter>();
            var lin = GetParameter<Param.LinearizationParameter>();

            //Register IO-Link changed events
            imput.ValueChanged += SensorType_ValueChanged;
            // Input signal and sensor type share one handler, so a change to either reruns the
            // TMin/TMax calculation.
            sensorType.ValueChanged += SensorType_ValueChanged;
            tMin.ValueChanged += TemperatureRange_ValueChanged;
            tMax.ValueChanged += TemperatureRange_ValueChanged;
            lin.ValueChanged += Lin_ValueChanged;
        }

        public override void Dispose()
        {
            // Fetches the same five parameters as Initialize so each subscription is removed
            // before base disposal runs.
            var imput = GetParameter<Param.InputSignalParameter>();
            var sensorType = GetParameter<Param.SensorTypeParameter>();
            var tMin = GetParameter<TMinParameter>();
            var tMax = GetParameter<TMaxParameter>();
            var lin = GetParameter<Param.LinearizationParameter>();

            //Unregister IO-Link changed events
            imput.ValueChanged -= SensorType_ValueChanged;
            sensorType.ValueChanged -= SensorType_ValueChanged;
            tMin.ValueChanged -= TemperatureRange_ValueChanged;
            tMax.ValueChanged -= TemperatureRange_ValueChanged;
            lin.ValueChanged -= Lin_ValueChanged;

            base.Dispose();
        }

        protected override void AttachServices()
        {
            base.AttachServices();

            AttachService<Param.DeviceTemperatureTableService>();
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();

            // All three signals use the id "Measurement" and differ by signal type and converter;
            // the temperature signal takes its unit from the temperature-unit parameter, while the
            // current signal has a fixed milliampere unit and its own title.
            AttachSignal<MeasurementValueSignal>()
                .WithId("Measurement")
                .WithUnitProvidingParameter<TemperatureUnitVirtualParameter>()
                .WithParameterBasedConverter(new Measurement2203TemperatureConverter());

            AttachSignal<VoltageMeasurementValueSignal>()
                .WithId("Measurement")
                .WithParameterBasedConverter(new Measurement2203VoltageConverter());

            AttachSignal<OutputCurrentMeasurementValueSignal>()
                .WithId("Measurement")
                .WithTitle("Output current")
                .WithUnit(Unit.Milliampere)
                .WithParameterBasedConverter(new Measurement2203CurrentConverter());
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            AttachParameter<Param.TableLengthParameter>();
            AttachParameter<Param.CJCTableLengthParameter>();
            AttachParameter<Param.InputSignalParameter>();
            AttachParameter<Param.SensorTypeParameter>();

            AttachParameter<Param.LinearizationParameter>();
            AttachParameter<TMinParameter>();
            AttachParameter<TMaxParameter>();
            // Binds this parameter to the device variable "DAC_min_limit" instead of the one it
            // would use by default.
            AttachParameter<AdjustLineXParameter>().WithVariableId("DAC_min_limit");
            AttachParameter<Param.AdjustLineXCalculatedParameter>();
            AttachParameter<SensorOffsetParameter>();
            AttachParameter<SensorOffsetCalculatedLimitProvidingParameter>();
            AttachParameter<Param.SensorOffsetCalculatedParameter>();

            // Factor 15/1000 gives a scale of 0.015 per raw unit for cable resistance.
            AttachParameter<CableResistanceParameter>().WithFactor(15d / 1000);
            AttachParameter<DampingParameter>();
            AttachParameter<AlarmValueParameter>();

            AttachParameter<Param.UserLrvLimitProvidingParameter>();
            AttachParameter<Param.UserUrvLimitProvidingParameter>();

            // User LRV and URV take their allowed ranges from the limit-providing parameters
            // attached just above.
            AttachParameter<Param.UserLrvParameter>().WithLimiterProvidingParameter<Param.UserLrvLimitProvidingParameter>();
            AttachParameter<Param.UserUrvParameter>().WithLimiterProvidingParameter<Param.UserUrvLimitProvidingParameter>();
            AttachParameter<Param.ColdJunctionCompensationParameter>();
            AttachParameter<Param.FixedCjcParameter>();
            AttachParameter<Param.UserFixedCjcParameter>();
            AttachParameter<Param.UserFixedCjcCalculatedParameter>();
            AttachParameter<Param.UserFixedCjcLimitProvidingParameter>();
            AttachParameter<MinCurrentParameter>();
            AttachParameter<Param.UserLowerCurrentLimitCalculatedParameter>();
            AttachParameter<Param.MaxCurrentParameter>();
            AttachParameter<Param.UserUpperCurrentLimitCalculatedParameter>();

            AttachParameter<DampingParameter>();
            AttachParameter<DampingCalculatedParameter>();
            AttachParameter<AlarmValueParameter>();
            AttachParameter<ScaleCalculatedParameter>();

            // The 60 table parameters are added after all named parameters, through
            // AddLongParameter rather than AttachParameter.
            AttachInputParameters();
            AttachOutputParameters();
        }

        /// <summary>
        /// Creates a long parameter for a raw variable id and returns the registered instance, so
        /// callers can still set limiter, scaling or factor on it; factor defaults to 1 and title
        /// to null.
        /// </summary>
        internal LongParameter AddLongParameter(string variableId, NumberFormat numberFormat, Unit unit, double factor = 1, string title = null)
        {
            // Each parameter starts at sub-index 0 and is registered through
            // AddItem, so it appears among the model's items like the attached parameters.
            var parameter = new LongParameter(variableId, 0)
            {
                NumberFormat = numberFormat,
                Unit = unit,
                Factor = factor,
                Title = title
            };

            return AddItem(parameter);
        }

        void AttachInputParameters()
        {
            // Creates variables TC_Table_In[0] to TC_Table_In[29]; each is limited to -10 to 100
            // through a limiter that applies the millivolt table scaling, and its default scaling
            // is replaced by the same kind of scaling.
            for (int i = 0; i < 30; i++)
            {
                var parameter = AddLongParameter($"TC_Table_In[{i}]", NumberFormat.Default, Unit.Millivolt, 1, null);
                parameter.Limiter = new CustomScalingNumericLimiter(-10, 100, new LinTableMilliVoltLimiterScaling());
                parameter.OverrideDefaultScaling(new LinTableMilliVoltScaling());
                LinearisationTableInputParameters.Add(new LinearisationTableParameter
                {
                    Parameter = parameter,
                    UseDeferredWrite = true
                });
            }
        }

        void AttachOutputParameters()
        {
            for (int i = 0; i < 30; i++)
            {
                // Creates TC_Table_Out[0] to TC_Table_Out[29] in milliamperes, with a limiter of 4
                // to 20.
                var parameter = AddLongParameter($"TC_Table_Out[{i}]", NumberFormat.Default, Unit.Milliampere, 0.001f, null);
                parameter.Limiter = new NumericLimiter(4, 20);
                // Overrides the 0.001 passed on creation; the factor in effect for every output
                // point is 0.0035.
                parameter.Factor = 0.0035;
                LinearisationTableOutputParameters.Add(new LinearisationTableParameter
                {
                    Parameter = parameter,
                    UseDeferredWrite = true
                });
            }
        }

        /// <summary>
        /// Reacts to the linearisation switch outside downloads by rerunning the millivolt-mode
        /// setup.
        /// </summary>
        void Lin_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (_downloadInProcess)
                return;


            InitLinearizationForVoltageMode();
        }

        /// <summary>
        /// Prepares the tables for non-thermocouple input. With linearisation off, the table
        /// service rebuilds its tables from user LRV/URV without writing them; with linearisation
        /// on, the table length is set to 3, but only while that length still holds a device-synced
        /// or default value, and in any other state it is left alone.
        /// </summary>
        private void InitLinearizationForVoltageMode()
        {
            var input = GetParameter<Param.InputSignalParameter>();
            var sensorType = GetParameter<Param.SensorTypeParameter>();

            // Without a known input signal the mode can't be judged, so nothing changes.
            if (input.IsStateUnknown())
                return;

            // Thermocouple input is handled by the range handler, so this setup stops here.
            if ((Param.InputSignalParameter.States)input.Value == Param.InputSignalParameter.States.ThermoCouple)
                return;

            var linearisation = GetParameter<Param.LinearizationParameter>();

            if (!linearisation.Value)
            {
                var userLrv = GetParameter<Param.UserLrvParameter>();
                var userUrv = GetParameter<Param.UserUrvParameter>();
                // The final false passes the same flag that the range handler sets in
                // canWriteTable.
                GetService<Param.DeviceTemperatureTableService>()
                    .UpdateTables((Param.InputSignalParameter.States)input.Value, (Param.SensorTypeParameter.States)sensorType.Value, userLrv.Value, userUrv.Value, false);
            }
            else
            {
                var tableLengthParameter = GetParameter<Param.TableLengthParameter>();

                if (tableLengthParameter.VariableState == VariableState.SyncWithDevice || tableLengthParameter.VariableState == VariableState.DefaultValue)
                {
                    tableLengthParameter.Value = 3;
                }
            }
        }

        /// <summary>
        /// Rebuilds the temperature tables when TMin or TMax changes, but only when input and
        /// sensor type are both known and the input is not millivolt.
        /// </summary>
        void TemperatureRange_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (_downloadInProcess)
                return;

            var input = GetParameter<Param.InputSignalParameter>();
            var sensorType = GetParameter<Param.SensorTypeParameter>();

            if (input.IsStateUnknown())
                return;

            if (sensorType.IsStateUnknown())
                return;

            if ((Param.InputSignalParameter.States)input.Value == Param.InputSignalParameter.States.MilliVolt)
                return;

            var userLrv = GetParameter<Param.UserLrvParameter>();
            var userUrv = GetParameter<Param.UserUrvParameter>();
            var unit = GetParameter<TemperatureUnitVirtualParameter>();

            // True only for thermocouple input with the unit set to Fahrenheit; for example
            // thermocouple with Celsius gives false, and the tables are then updated without
            // writing.
            var canWriteTable = (Param.InputSignalParameter.States)input.Value == Param.InputSignalParameter.States.ThermoCouple && (TemperatureUnit.States)unit.Value == TemperatureUnit.States.Fahrenheit;

            // Any exception from UpdateTables is caught and discarded, so a range change never
            // raises out of this event handler.
            try
            {
                //for tc mode
                GetService<Param.DeviceTemperatureTableService>()
                    .UpdateTables((Param.InputSignalParameter.States)input.Value, (Param.SensorTypeParameter.States)sensorType.Value, userLrv.Value, userUrv.Value, canWriteTable);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Derives TMin/TMax from input signal and sensor type: fixed limits per thermocouple type,
        /// or fixed limits plus linearisation setup for millivolt input.
        /// </summary>
        void SensorType_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (_downloadInProcess)
                return;

            var input = GetParameter<Param.InputSignalParameter>();
            var sensorType = GetParameter<Param.SensorTypeParameter>();

            // Before the first reading, a change is ignored unless input signal or sensor type is
            // already synced with the device; the first call that passes sets the flag below for
            // good.
            if (!_initialReadingProcessed && input.VariableState != VariableState.SyncWithDevice && sensorType.VariableState != VariableState.SyncWithDevice)
            {
                return;
            }
            _initialReadingProcessed = true;
            var tMinParameter = GetParameter<TMinParameter>();
            var tMaxParameter = GetParameter<TMaxParameter>();

            if ((Param.InputSignalParameter.States)input.Value == Param.InputSignalParameter.States.ThermoCouple)
            {
                // Each limit is stored as (temperature + 250) / 0.05; for type B that gives (100 +
                // 250) / 0.05 = 7000 for TMin and (1820 + 250) / 0.05 = 41400 for TMax.
                var filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser = 250;
                var multiplyingConstantFor1ToConvertPValueIntoUser = 0.05;
                // A sensor type of 0 is replaced with type B before the switch, so the B limits
                // apply.
                if (sensorType.Value == 0)
                    sensorType.Value = (long)Param.SensorTypeParameter.States.B;

                switch ((Param.SensorTypeParameter.States)sensorType.Value)
                {
                    case Param.SensorTypeParameter.States.B:
                        // Math.Round acts on the sum, which is already whole, and the cast to long
                        // truncates the quotient.
                        tMinParameter.Value = (long)((Math.Round((100d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        tMaxParameter.Value = (long)((Math.Round((1820d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        break;

                    case Param.SensorTypeParameter.States.J:
                        // Types J, K and N share the -100 lower bound, so TMin is (-100 + 250) /
                        // 0.05 = 3000 for each; J's upper bound of 1200 gives 29000.
                        tMinParameter.Value = (long)((Math.Round((-100d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        tMaxParameter.Value = (long)((Math.Round((1200d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        break;

                    case Param.SensorTypeParameter.States.K:
                        tMinParameter.Value = (long)((Math.Round((-100d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        tMaxParameter.Value = (long)((Math.Round((1370d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        break;

                    case Param.SensorTypeParameter.States.N:
                        tMinParameter.Value = (long)((Math.Round((-100d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        tMaxParameter.Value = (long)((Math.Round((1300d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        break;

                    case Param.SensorTypeParameter.States.S:
                        // For type S the lower bound -50 gives 4000 and the upper bound 1750 gives
                        // 40000.
                        tMinParameter.Value = (long)((Math.Round((-50d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        tMaxParameter.Value = (long)((Math.Round((1750d) + filterConstantForRealTimeSensorOutput2ToConvertPValueIntoUser)) / multiplyingConstantFor1ToConvertPValueIntoUser);
                        break;

                    // Any other sensor type leaves TMin and TMax at their present values.
                    default: break;
                }
            }
            else if ((Param.InputSignalParameter.States)input.Value == Param.InputSignalParameter.States.MilliVolt)
            {
                // Millivolt input uses fixed limits of 18000 and 40000 in the same raw form, then
                // runs the millivolt linearisation setup.
                tMinParameter.Value = (long)(Math.Round(18000.0));
                tMaxParameter.Value = (long)(Math.Round(40000.0));
                InitLinearizationForVoltageMode();
            }
        }
    }
}
