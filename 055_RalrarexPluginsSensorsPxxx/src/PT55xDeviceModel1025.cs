/*
 * Describes a temperature sensor variant of the Pxxx device model by overriding the base model's
 * measurement description and its signal and parameter attach hooks. Each signal gets the
 * temperature unit parameter as its source, plus one description for each of Celsius, Fahrenheit
 * and Kelvin, so the process-data id it reads from follows the unit that parameter reports. The
 * parameters for analog output scaling, switching set points and hysteresis, calibration, display
 * limits and input simulation are given the temperature unit and a number format. The two private
 * list helpers and the static id builder produce those per-unit descriptions for a sub-index.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Pxxx.Parameters;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Pxxx
{
    /// <summary>
    /// Holds no state of its own; everything it configures goes through the base class's
    /// GetParameter, AttachSignal and AttachParameter.
    /// </summary>
    public class PT55xDeviceModel1025 : PxxxDeviceModelBase
    {
        /// <summary>
        /// Passes all four dependencies to the base constructor unchanged.
        /// </summary>
        public PT55xDeviceModel1025(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        /// <summary>
        /// Both this property and MeasurementUnit are expression-bodied, so they look up the
        /// temperature unit parameter again on every read instead of caching it.
        /// </summary>
        public override IDeviceParameter MeasurementUnitParameter => GetParameter<ITemperatureUnitParameter>();
        public override string MeasurementName => "Temperature";
        public override Unit MeasurementUnit => GetParameter<ITemperatureUnitParameter>().Unit;
        /// <summary>
        /// One decimal is the shared default for the measurement signal and most parameters; only
        /// the two hysteresis widths use two decimals instead.
        /// </summary>
        public override NumberFormat MeasurementNumberFormat => NumberFormat.OneDecimal;

        protected override void AttachSignals()
        {
            // The base signals are attached before the ones below, whereas AttachParameters calls
            // its base only after its own work.
            base.AttachSignals();

            // The sub-index picks the process-data id within each unit, so SSC1 under Celsius
            // reads "PI_ProcessDataIn_Celsius_SubIndex1". This method uses sub-indices 1, 2, 3, 5,
            // 6 and 7.
            AttachSignal<Ssc1StateSignal>()
                .WithMultipleSources(GetParameter<ITemperatureUnitParameter>(), GetStateSignalDescriptions("SSC1", 1));
            AttachSignal<Ssc2StateSignal>()
                .WithMultipleSources(GetParameter<ITemperatureUnitParameter>(), GetStateSignalDescriptions("SSC2", 2));
            AttachSignal<AlarmStateSignal>()
                .WithMultipleSources(GetParameter<ITemperatureUnitParameter>(), GetStateSignalDescriptions("Active alarms", 3));
            // The two output signals get a fixed id and title, and their per-unit sources use
            // sub-indices 5 and 6.
            AttachSignal<Output1Signal>()
                .WithId("PI_ProcessDataIn_SubIndex5")
                .WithTitle("Out of Range (+)")
                .WithMultipleSources(GetParameter<ITemperatureUnitParameter>(), GetStateSignalDescriptions("Out of range (+)", 5));
            AttachSignal<Output2Signal>()
                .WithId("PI_ProcessDataIn_SubIndex6")
                .WithTitle("Out of Range (-)")
                .WithMultipleSources(GetParameter<ITemperatureUnitParameter>(), GetStateSignalDescriptions("Out of range (-)", 6));
            // Unlike the state signals above, the measurement uses numeric descriptions, whose ids
            // come from BuildSignalId, and it takes its display unit from the temperature unit
            // parameter.
            AttachSignal<MeasurementValueSignal>()
                .WithId("PI_ProcessDataIn_SubIndex7")
                .WithTitle("Temperature")
                .WithNumberFormat(MeasurementNumberFormat)
                .WithMultipleSources(GetParameter<ITemperatureUnitParameter>(), GetNumericSignalDescriptions(7))
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
        }

        protected override void AttachParameters()
        {
            // The title prefix comes from MeasurementName, so both analog scaling parameters get
            // "Temperature" in front of their titles.
            AttachParameter<AnalogOutputScaleValueAt4MaParameter>()
                .WithNumberFormat(MeasurementNumberFormat)
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithTitlePrefix(MeasurementName);
            AttachParameter<AnalogOutputScaleValueAt2MaParameter>()
                .WithNumberFormat(MeasurementNumberFormat)
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithTitlePrefix(MeasurementName);

            // The minimum and maximum range parameters are both bound to the same variable id,
            // "V_MdcDescriptor".
            AttachParameter<MdcMinRangeFloatParameter>()
                .WithVariableId("V_MdcDescriptor")
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            AttachParameter<MdcMaxRangeFloatParameter>()
                .WithVariableId("V_MdcDescriptor")
                .WithUnitProvidingParameter<TemperatureUnitParameter>();

            // The two SSC1 set points share the variable "V_SSP_SSC01_Param" and are told apart by
            // sub-indices 1 and 2. The hysteresis width lives in a separate config variable at
            // sub-index 3.
            AttachParameter<Ssc1SetPoint1FloatParameter>()
                .WithVariableId("V_SSP_SSC01_Param")
                .WithSubIndex(1)
                .WithTitle("Set point 1")
                .WithNumberFormat(MeasurementNumberFormat)
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            AttachParameter<Ssc1SetPoint2FloatParameter>()
                .WithVariableId("V_SSP_SSC01_Param")
                .WithSubIndex(2)
                .WithTitle("Set point 2")
                .WithNumberFormat(MeasurementNumberFormat)
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            AttachParameter<Ssc1HysteresisWidthFloatParameter>()
                .WithVariableId("V_SSP_SSC01_Config")
                .WithSubIndex(3)
                .WithTitle("Hysteresis")
                .WithNumberFormat(NumberFormat.TwoDecimal)
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            // The SSC2 parameters use their own param and config variables. The set points get
            // titles matching SSC1 but no explicit sub-index, while the hysteresis is again at
            // sub-index 3.
            AttachParameter<Ssc2SetPoint1FloatParameter>()
                .WithVariableId("V_SSP_SSC02_Param")
                .WithTitle("Set point 1")
                .WithNumberFormat(MeasurementNumberFormat)
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            AttachParameter<Ssc2SetPoint2FloatParameter>()
                .WithVariableId("V_SSP_SSC02_Param")
                .WithTitle("Set point 2")
                .WithNumberFormat(MeasurementNumberFormat)
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            AttachParameter<Ssc2HysteresisWidthFloatParameter>()
                .WithVariableId("V_SSP_SSC02_Config")
                .WithSubIndex(3)
                .WithTitle("Hysteresis")
                .WithNumberFormat(NumberFormat.TwoDecimal)
                .WithUnitProvidingParameter<TemperatureUnitParameter>();

            // Replaces the parameter's state list with exactly three entries, mapping device
            // values 0, 1 and 2 to the Zero, One and Two states, each with a null third argument.
            AttachParameter<DisplayMaxDecimalsParameter>()
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, DisplayMaxDecimalsParameter.States.Zero, null),
                    new DeviceState(1, DisplayMaxDecimalsParameter.States.One, null),
                    new DeviceState(2, DisplayMaxDecimalsParameter.States.Two, null)
                });
            // Only the title is changed for the calibration settings parameter; it gets no unit or
            // number format.
            AttachParameter<CustomCalibrationSettingsParameter>()
                .WithTitle("Calibrated value at point 1");
            // Only the first calibrated-values parameter gets the one-decimal format; the P2 and
            // P3 variants get only the temperature unit.
            AttachParameter<CustomCalibrationCalibratedValuesParameter>()
                .WithNumberFormat(MeasurementNumberFormat)
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            AttachParameter<CustomCalibrationCalibratedValuesP2Parameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>();
            AttachParameter<CustomCalibrationCalibratedValuesP3Parameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>();

            // All four display limits, warning and error, low and high, get the same unit and
            // one-decimal format.
            AttachParameter<DisplayWarningLowLimitParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithNumberFormat(MeasurementNumberFormat);
            AttachParameter<DisplayWarningHighLimitParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithNumberFormat(MeasurementNumberFormat);
            AttachParameter<DisplayErrorLowLimitParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithNumberFormat(MeasurementNumberFormat);
            AttachParameter<DisplayErrorHighLimitParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithNumberFormat(MeasurementNumberFormat);

            // The simulation value sets one decimal directly rather than through
            // MeasurementNumberFormat, which gives the same result today.
            AttachParameter<InputSimulationValueParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithTitlePrefix(MeasurementName)
                .WithNumberFormat(NumberFormat.OneDecimal);

            // The base parameters are attached only after all the ones configured above.
            base.AttachParameters();
        }

        /// <summary>
        /// Returns three descriptions with the same name, one per unit, whose ids differ only in
        /// the unit segment. For ("SSC2", 2) the Kelvin entry is
        /// "PI_ProcessDataIn_Kelvin_SubIndex2". The ids are written inline here, in the same format
        /// BuildSignalId produces.
        /// </summary>
        private List<StateSignalDescription> GetStateSignalDescriptions(string name, int subIndex)
        {
            return new List<StateSignalDescription>
            {
                new StateSignalDescription(Unit.Celsius, name, $"PI_ProcessDataIn_Celsius_SubIndex{subIndex}"),
                new StateSignalDescription(Unit.Fahrenheit, name, $"PI_ProcessDataIn_Farenheit_SubIndex{subIndex}"),
                new StateSignalDescription(Unit.Kelvin, name, $"PI_ProcessDataIn_Kelvin_SubIndex{subIndex}")
            };
        }

        /// <summary>
        /// Each entry pairs a unit with that unit's name as its title and the id from
        /// BuildSignalId. For sub-index 7, Celsius maps to "PI_ProcessDataIn_Celsius_SubIndex7".
        /// The same unit is passed again as the last argument.
        /// </summary>
        private List<NumericSignalDescription> GetNumericSignalDescriptions(int subIndex)
        {
            return new List<NumericSignalDescription>
            {
                new NumericSignalDescription(Unit.Celsius, "Celsius", BuildSignalId(Unit.Celsius, subIndex), 1, Unit.Celsius),
                new NumericSignalDescription(Unit.Fahrenheit, "Fahrenheit", BuildSignalId(Unit.Fahrenheit, subIndex), 1, Unit.Fahrenheit),
                new NumericSignalDescription(Unit.Kelvin, "Kelvin", BuildSignalId(Unit.Kelvin, subIndex), 1, Unit.Kelvin)
            };
        }

        /// <summary>
        /// Maps a unit and sub-index to a process-data id. For example, Fahrenheit with 7 gives
        /// "PI_ProcessDataIn_Farenheit_SubIndex7". Only Celsius, Fahrenheit and Kelvin are matched.
        /// </summary>
        private static string BuildSignalId(Enum displayState, int subIndex)
        {
            // A null value or an enum of another type fails this pattern and falls straight
            // through to the empty result.
            if (displayState is Unit unit)
            {
                switch (unit)
                {
                    case Unit.Celsius:
                        return $"PI_ProcessDataIn_Celsius_SubIndex{subIndex}";
                    case Unit.Fahrenheit:
                        return $"PI_ProcessDataIn_Farenheit_SubIndex{subIndex}";
                    case Unit.Kelvin:
                        return $"PI_ProcessDataIn_Kelvin_SubIndex{subIndex}";
                }
            }

            // Also reached by any Unit value other than the three handled by the switch.
            return string.Empty;
        }
    }
}
