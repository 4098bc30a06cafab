/*
 * Builds the shared device model for the PLPxx sensor family by overriding the DeviceModelBase
 * attachment hooks to register parameters, calibration parameter collections, a factory reset
 * command, status and measurement signals, and a validator. FillingLevelUnitParameter is the
 * central shared piece. Most length-like parameters, every calibration entry and every signal take
 * their unit from it, and AttachParameterCollections and AttachSignals look it up with
 * GetParameter, so they rely on AttachParameters having run first. Each signal gets one
 * description per supported unit. GetMeasurementRange turns the rod length and the selected unit
 * into the span of values the sensor can report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using MoreLinq;
using Ralrarex.Plugins.Sensors.PLPxx.Parameters;
using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

namespace Ralrarex.Plugins.Sensors.PLPxx
{
#nullable enable
    /// <summary>
    /// Abstract, so a concrete PLPxx model has to derive from it; it inherits the full attachment
    /// set plus the measurement range and calibration collection members.
    /// </summary>
    public abstract class PLPxxDeviceModelBase : DeviceModelBase
    {
        /// <summary>
        /// Each unit constant is paired with the signal id prefix of the same name below. The two
        /// helper methods at the end emit descriptions in this order: percent, millimeter,
        /// centimeter, meter, inch, foot.
        /// </summary>
        private const Unit PercentUnit = Unit.Percentage;
        private const Unit MillimeterUnit = Unit.Millimeter;
        private const Unit CentimeterUnit = Unit.Centimeter;
        private const Unit MeterUnit = Unit.Meter;
        private const Unit InchUnit = Unit.Inch;
        private const Unit FootUnit = Unit.Foot;

        /// <summary>
        /// These are prefixes only; the helpers append the sub index. For example,
        /// MillimeterSignalId + 7 gives "PI_ProcessDataIn_MM_SubIndex7".
        /// </summary>
        private const string PercentSignalId = "PI_ProcessDataIn_Percent_SubIndex";
        private const string MillimeterSignalId = "PI_ProcessDataIn_MM_SubIndex";
        private const string CentimeterSignalId = "PI_ProcessDataIn_CM_SubIndex";
        private const string MeterSignalId = "PI_ProcessDataIn_M_SubIndex";
        private const string InchSignalId = "PI_ProcessDataIn_INCH_SubIndex";
        private const string FootSignalId = "PI_ProcessDataIn_FEET_SubIndex";

        /// <summary>
        /// Standard lengths of 25.4 mm per inch and 304.8 mm per foot, used to convert the rod
        /// length, which GetMeasurementRange treats as millimeters.
        /// </summary>
        private const double MillimeterToInchConversionFactor = 1.0 / 25.4;
        private const double MillimeterToFootConversionFactor = 1.0 / 304.8;

        protected PLPxxDeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        /// <summary>
        /// Fixed bounds that every read returns unchanged; no device parameter is consulted.
        /// </summary>
        public double AnalogOutputRangeMax => 25.0;

        public double AnalogOutputRangeMin => 0;

        /// <summary>
        /// Stays null until AttachParameterCollections assigns it; the public setter lets other
        /// code replace it later.
        /// </summary>
        public ParameterCollection? TwoPointCalibrationParameters { get; set; }

        /// <summary>
        /// Also null until AttachParameterCollections runs; it holds the 60-entry table built by
        /// AddLinearCalibrationTableParameters.
        /// </summary>
        public ParameterCollection? LinearCalibrationTableParameters { get; set; }

        /// <summary>
        /// Returns (0, upper) expressed in the currently selected filling level unit. The upper
        /// bound comes from the rod length, except for percent, which is always 0 to 100. Example:
        /// a rod length of 1500 in Centimeter gives (0, 150), and in Inch gives about (0, 59.06).
        /// </summary>
        public Tuple<double, double> GetMeasurementRange()
        {
            var measurementZeroPoint = 0d;

            var unit = GetParameter<IFillingLevelUnitParameter>().Unit;
            double rodLength = GetParameter<IRodLengthParameter>().Value;
            // A zero rod length falls back to 1000. With Meter selected, that case yields (0, 1).
            if (rodLength == 0)
            {
                rodLength = 1000;
            }

            switch (unit)
            {
                case Unit.Percentage:
                    return Tuple.Create(measurementZeroPoint, 100d);
                case Unit.Millimeter:
                    return Tuple.Create(measurementZeroPoint, rodLength);
                case Unit.Centimeter:
                    return Tuple.Create(measurementZeroPoint, rodLength / 10.0);
                case Unit.Meter:
                    return Tuple.Create(measurementZeroPoint, rodLength / 1000.0);
                case Unit.Inch:
                    return Tuple.Create(
                        measurementZeroPoint,
                        rodLength * MillimeterToInchConversionFactor);
                case Unit.Foot:
                    return Tuple.Create(
                        measurementZeroPoint,
                        rodLength * MillimeterToFootConversionFactor);
                // Any unit outside the six handled cases, including Unit.None, yields the unit
                // range (0, 1).
                default:
                    return Tuple.Create(0d, 1d);
            }
        }

        /// <summary>
        /// Registers the individual parameters. Later hooks fetch FillingLevelUnitParameter with
        /// GetParameter, so it must be attached here.
        /// </summary>
        protected override void AttachParameters()
        {
            AttachParameter<RodLengthParameter>();
            // The value is scaled by .001 between the device and the model, and it is limited to 0
            // to 60.
            AttachParameter<SwitchDampingParameter>()
                .WithTitle("Measurement damping")
                .WithFactor(.001)
                .WithMinLimit(0)
                .WithMaxLimit(60);
            AttachParameter<ImmersionDampingParameter>();
            AttachParameter<FillingLevelUnitParameter>();
            AttachParameter<MountingPositionParameter>();
            AttachParameter<ImmersionSensitivityParameter>();
            AttachParameter<QTeachEnabledParameter>();
            AttachParameter<LevelCorrectionParameter>();
            // Both window set points use the V_SSC1_SetPoints variable and the ±33000 range that
            // the calibration limiters also use. Their displayed unit follows
            // FillingLevelUnitParameter.
            AttachParameter<Ssc1SetPoint1FloatParameter>()
                .WithVariableId("V_SSC1_SetPoints")
                .WithTitle("Window min")
                .WithMinLimit(-33000)
                .WithMaxLimit(33000)
                .WithUnitProvidingParameter<FillingLevelUnitParameter>();
            AttachParameter<Ssc1SetPoint2FloatParameter>()
                .WithVariableId("V_SSC1_SetPoints")
                .WithTitle("Window max")
                .WithMinLimit(-33000)
                .WithMaxLimit(33000)
                .WithUnitProvidingParameter<FillingLevelUnitParameter>();
            // The hysteresis width is read from sub index 1 of V_Hysteresis. Its limits and unit
            // source match the set points.
            AttachParameter<Ssc1HysteresisWidthFloatParameter>()
                .WithVariableId("V_Hysteresis")
                .WithSubIndex(1)
                .WithTitle("Width")
                .WithMinLimit(-33000)
                .WithMaxLimit(33000)
                .WithUnitProvidingParameter<FillingLevelUnitParameter>();
            // Overrides the parameter's default state table so that raw device value 0 shows as
            // Open and raw value 1 shows as Closed.
            AttachParameter<Ssc1ConfigLogicSwitchParameter>()
                .WithVariableId("V_Switch1_Output_Logic")
                .WithSubIndex(1)
                .WithTitle("Switching logic")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, Ssc1ConfigLogicSwitchParameter.States.Open, null),
                    new DeviceState(1, Ssc1ConfigLogicSwitchParameter.States.Closed, null),
                });
            // Maps raw values 0 to 3 onto the four shared switch function states, in the order
            // Hi_Q, Hi_F, Low_Q, Low_F.
            AttachParameter<Ssc1OutputLogicParameter>()
                .WithVariableId("V_Switch_Output_Settings")
                .WithSubIndex(1)
                .WithTitle("Switch function")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, SscOutputSettingsParameterBase.States.Hi_Q, null),
                    new DeviceState(1, SscOutputSettingsParameterBase.States.Hi_F, null),
                    new DeviceState(2, SscOutputSettingsParameterBase.States.Low_Q, null),
                    new DeviceState(3, SscOutputSettingsParameterBase.States.Low_F, null),
                });
            AttachParameter<Ssc1AlarmModeParameter>();
            AttachParameter<AnalogOutputEnabledParameter>();
            // Both analog span endpoints take their unit from FillingLevelUnitParameter, so they
            // follow the unit the user has selected.
            AttachParameter<MeasurementValueAt4MAParameter>()
                .WithUnitProvidingParameter<FillingLevelUnitParameter>();
            AttachParameter<MeasurementValueAt20MAParameter>()
                .WithUnitProvidingParameter<FillingLevelUnitParameter>();
            // The lower and upper current limits share the same .001 factor and the same 2.4 to 23
            // bounds. The model checks each limit on its own, not against the other.
            AttachParameter<OutputCurrentMinParameter>()
                .WithFactor(.001)
                .WithMinLimit(2.4)
                .WithMaxLimit(23)
                .WithTitle("Lower current limit");
            AttachParameter<OutputCurrentMaxParameter>()
                .WithFactor(.001)
                .WithMinLimit(2.4)
                .WithMaxLimit(23)
                .WithTitle("Upper current limit");
            AttachParameter<SystemErrorCurrentParameter>();
            AttachParameter<NotImmersedCurrentParameter>();
            AttachParameter<CurrentOutputSimulationParameter>();
            AttachParameter<CurrentOutputSimulationValueParameter>();
            AttachParameter<LevelSimulationParameter>();
            AttachParameter<LevelSimulationValueParameter>()
                .WithUnitProvidingParameter<FillingLevelUnitParameter>();
            // The calibration offset also takes its unit from FillingLevelUnitParameter.
            AttachParameter<CalibrationOffsetParameter>()
                .WithUnitProvidingParameter<FillingLevelUnitParameter>();
            AttachParameter<LinearCalibrationTableLengthParameter>();
            AttachParameter<ParameterWriteAccessLockParameter>();
        }

        /// <summary>
        /// Both builders read FillingLevelUnitParameter, so this hook needs AttachParameters to
        /// have run first. Each call rebuilds and reassigns its collection.
        /// </summary>
        protected override void AttachParameterCollections()
        {
            TwoPointCalibrationParameters = new ParameterCollection(AddTwoPointCalibrationParameters());
            LinearCalibrationTableParameters = new ParameterCollection(AddLinearCalibrationTableParameters());
        }

        protected override void AttachCommands()
        {
            AttachCommand<FactoryResetCommand>();
        }

        /// <summary>
        /// Each signal is given the unit provider and six unit-specific descriptions. The numbers 1
        /// to 7 become the sub index suffix of every description's signal id.
        /// </summary>
        protected override void AttachSignals()
        {
            var unitProvider = GetParameter<FillingLevelUnitParameter>();

            AttachSignal<Ssc1StateSignal>()
                .WithMultipleSources(unitProvider, GetStateSignalDescriptions("Switch 1 Output", 1));
            AttachSignal<AlarmStateSignal>()
                .WithMultipleSources(unitProvider, GetStateSignalDescriptions("Active Alarms", 2));
            AttachSignal<ConfigurationErrorStateSignal>()
                .WithMultipleSources(unitProvider, GetStateSignalDescriptions("Configuration Error", 3));
            AttachSignal<CurrentOutErrorStateSignal>()
                .WithMultipleSources(unitProvider, GetStateSignalDescriptions("Current Out Error", 4));
            AttachSignal<ImmersedStateSignal>()
                .WithMultipleSources(unitProvider, GetStateSignalDescriptions("Immersed", 5));
            // Output current is the only signal with a non-default factor, 0.000001. All other
            // numeric signals pass through with factor 1.
            AttachSignal<OutputCurrentSignal>()
                .WithMultipleSources(unitProvider, GetNumericSignalDescriptions("Output current", 6, 0.000001));
            AttachSignal<MeasurementValueSignal>()
                .WithMultipleSources(unitProvider, GetNumericSignalDescriptions("Measured Value", 7));
        }

        protected override void AttachValidators()
        {
            AttachValidator(new IoddValidator(1, 0, 0));
        }

        /// <summary>
        /// Builds two calibration points, each a pair of a measured value and a target value. Sub
        /// index 1 holds the first point and sub index 2 the second, and the array interleaves them
        /// in the order measured, value.
        /// </summary>
        private IEnumerable<IDeviceParameter> AddTwoPointCalibrationParameters()
        {
            var parameters = new[]
            {
                AddFloatParameter("V_PV2_Custom_Calibration_Measured_Values", 1),
                AddFloatParameter("V_PV2_Custom_Calibration_Values", 1),
                AddFloatParameter("V_PV2_Custom_Calibration_Measured_Values", 2),
                AddFloatParameter("V_PV2_Custom_Calibration_Values", 2)
            };

            var unitProvider = GetParameter<FillingLevelUnitParameter>();
            // A single limiter instance is shared by all four parameters, so all of them accept
            // values from -33000 to 33000.
            var limiter = new NumericLimiter(-33000, 33000);
            // Every entry is set to follow the selected filling level unit and to use the shared
            // limiter before the collection is created.
            parameters.ForEach(x =>
            {
                x.UnitProvidingParameter = unitProvider;
                x.Limiter = limiter;
            });
            return parameters;
        }

        /// <summary>
        /// Builds 30 points of two entries each, 60 parameters in all, in the order measured 1,
        /// value 1, measured 2, value 2 and so on.
        /// </summary>
        private IEnumerable<IDeviceParameter> AddLinearCalibrationTableParameters()
        {
            // ToArray forces AddFloatParameter to run exactly once per entry. Without it, the lazy
            // SelectMany would call AddItem again each time the sequence is enumerated, first in
            // ForEach and again by the ParameterCollection.
            var parameters = Enumerable.Range(1, 30).SelectMany(i => new[]
            {
                AddFloatParameter("V_PV1_Custom_Calibration_Measured_Values", i),
                AddFloatParameter("V_PV1_Custom_Calibration_Values", i)
            }).ToArray();

            var unitProvider = GetParameter<FillingLevelUnitParameter>();
            // This is the same ±33000 shared limiter pattern as in the two-point collection.
            var limiter = new NumericLimiter(-33000, 33000);
            parameters.ForEach(x =>
            {
                x.UnitProvidingParameter = unitProvider;
                x.Limiter = limiter;
            });
            return parameters;
        }

        /// <summary>
        /// Creates a FloatParameter and registers it through AddItem, returning AddItem's result.
        /// The callers in this class pass only the variable id and sub index, so every entry gets
        /// the default number format, no unit, factor 1 and no title.
        /// </summary>
        private FloatParameter AddFloatParameter(
            string variableId,
            int subIndex,
            NumberFormat numberFormat = NumberFormat.Default,
            Unit unit = Unit.None,
            double factor = 1,
            string? title = null)
        {
            return AddItem(new FloatParameter(
                variableId: variableId,
                subIndex: subIndex)
            {
                NumberFormat = numberFormat,
                Unit = unit,
                Factor = factor,
                Title = title
            });
        }

        /// <summary>
        /// Returns six descriptions in the fixed unit order. They differ only in unit and signal id
        /// prefix; name and factor are passed through, and the remaining arguments are identical.
        /// Example: ("Measured Value", 7) produces ids from "PI_ProcessDataIn_Percent_SubIndex7"
        /// through "PI_ProcessDataIn_FEET_SubIndex7", each with factor 1.
        /// </summary>
        protected static List<NumericSignalDescription> GetNumericSignalDescriptions(
            string name,
            int subIndex,
            double factor = 1d)
        {
            return new List<NumericSignalDescription>
            {
                new NumericSignalDescription(
                    PercentUnit,
                    name,
                    PercentSignalId + subIndex,
                    factor,
                    Unit.None,
                    NumberFormat.Integer,
                    null,
                    100,
                    0,
                    0,
                    0),
                new NumericSignalDescription(
                    MillimeterUnit,
                    name,
                    MillimeterSignalId + subIndex,
                    factor,
                    Unit.None,
                    NumberFormat.Integer,
                    null,
                    100,
                    0,
                    0,
                    0),
                new NumericSignalDescription(
                    CentimeterUnit,
                    name,
                    CentimeterSignalId + subIndex,
                    factor,
                    Unit.None,
                    NumberFormat.Integer,
                    null,
                    100,
                    0,
                    0,
                    0),
                new NumericSignalDescription(
                    MeterUnit,
                    name,
                    MeterSignalId + subIndex,
                    factor,
                    Unit.None,
                    NumberFormat.Integer,
                    null,
                    100,
                    0,
                    0,
                    0),
                new NumericSignalDescription(
                    InchUnit,
                    name,
                    InchSignalId + subIndex,
                    factor,
                    Unit.None,
                    NumberFormat.Integer,
                    null,
                    100,
                    0,
                    0,
                    0),
                new NumericSignalDescription(
                    FootUnit,
                    name,
                    FootSignalId + subIndex,
                    factor,
                    Unit.None,
                    NumberFormat.Integer,
                    null,
                    100,
                    0,
                    0,
                    0)
            };
        }

        /// <summary>
        /// Uses the same six units and id scheme as GetNumericSignalDescriptions, and passes 100 as
        /// the last argument of every description. Example: ("Immersed", 5) yields ids ending in
        /// "SubIndex5".
        /// </summary>
        protected static List<StateSignalDescription> GetStateSignalDescriptions(string name, int subIndex)
        {
            return new List<StateSignalDescription>
            {
                new StateSignalDescription(
                    PercentUnit,
                    name,
                    PercentSignalId + subIndex,
                    100),
                new StateSignalDescription(
                    MillimeterUnit,
                    name,
                    MillimeterSignalId + subIndex,
                    100),
                new StateSignalDescription(
                    CentimeterUnit,
                    name,
                    CentimeterSignalId + subIndex,
                    100),
                new StateSignalDescription(
                    MeterUnit,
                    name,
                    MeterSignalId + subIndex,
                    100),
                new StateSignalDescription(
                    InchUnit,
                    name,
                    InchSignalId + subIndex,
                    100),
                new StateSignalDescription(
                    FootUnit,
                    name,
                    FootSignalId + subIndex,
                    100)
            };
        }
    }
}
