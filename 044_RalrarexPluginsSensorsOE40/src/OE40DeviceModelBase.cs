using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.ApplicationSpecificProfiles;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Median;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using System.Collections.Generic;
using System.Windows;

namespace Ralrarex.Plugins.Sensors.OE40
{
    /// <summary>
    /// Base for the OE40 device models. It declares the measured signals, commands, settings with
    /// their device values and units, the validator, and the teach hint texts.
    /// </summary>
    public abstract class OE40DeviceModelBase : DeviceModelBase
    {
        public double HysteresisMin => -500;
        public double HysteresisMax => 500;
        public BlobData LineProfileBlob { get; private set; }
        /// <summary>
        /// Settings shown in millimetres use five decimals, while the live distance signal uses
        /// one. The same MeasurementFactor is applied to every distance setting so they stay in one
        /// scale with the signal.
        /// </summary>
        public const NumberFormat DistanceNumberFormat = NumberFormat.FiveDecimal;
        public const Unit DistanceUnit = Unit.Millimeter;
        public const double MeasurementFactor = 1000;
        public const string EdgePositionText = "Edge position";

        /// <summary>
        /// This variant takes no sensor. The protected constructor passes a sensor through to the
        /// base.
        /// </summary>
        internal OE40DeviceModelBase(IVariableSyncManager variableSyncManager, 
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(variableSyncManager, deviceCommandFactory, builderContainer) { }
        protected OE40DeviceModelBase(ISensor sensor, 
            IVariableSyncManager variableSyncManager, 
            IDeviceCommandFactory deviceCommandFactory, 
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer) { }

        /// <summary>
        /// Turns each byte into a point whose x is its index and whose y is the byte value. For
        /// example, {10, 20} gives (0, 10) and (1, 20). An empty array gives an empty list, and a
        /// null array throws when Length is read.
        /// </summary>
        public IEnumerable<Point> ConvertDataToPoints(byte[] data, bool isLittleEndian)
        {
            var points = new List<Point>();
            for(int i = 0; i < data.Length; i++)
            {
                points.Add(new Point(i, data[i]));
            }
            return points;
        }

        /// <summary>
        /// LineProfileBlob stays null until this runs.
        /// </summary>
        protected override void AttachBlobs()
        {
            LineProfileBlob = AddItem(new BlobData(-4096, false));
        }
        protected override void AttachSignals()
        {
            // One description per detection mode state. All of them read process data subindex 1
            // with the same factor, unit and one-decimal format, so the measured value is shown
            // the same way in every mode. Keep this list in step with the detection mode states
            // attached in AttachParameters.
            AttachSignal<DistanceValueSignal>().WithMultipleSources(
                GetParameter<IDetectionModeParameter>(),
                new List<NumericSignalDescription>
                {
                    new NumericSignalDescription(DetectionModeParameter.States.EdgePosition, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", MeasurementFactor, Unit.Millimeter, NumberFormat.OneDecimal, null, 100.0, 0.0),
                    new NumericSignalDescription(DetectionModeParameter.States.EdgeNegative, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", MeasurementFactor, Unit.Millimeter, NumberFormat.OneDecimal, null, 100.0, 0.0),
                    new NumericSignalDescription(DetectionModeParameter.States.Window, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", MeasurementFactor, Unit.Millimeter, NumberFormat.OneDecimal, null, 100.0, 0.0),
                    new NumericSignalDescription(DetectionModeParameter.States.RadialDisplacement, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", MeasurementFactor, Unit.Millimeter, NumberFormat.OneDecimal, null, 100.0, 0.0),
                    new NumericSignalDescription(DetectionModeParameter.States.WindowPlus, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", MeasurementFactor, Unit.Millimeter, NumberFormat.OneDecimal, null, 100.0, 0.0),
                    new NumericSignalDescription(DetectionModeParameter.States.WindowMinus, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", MeasurementFactor, Unit.Millimeter, NumberFormat.OneDecimal, null, 100.0, 0.0),
                    new NumericSignalDescription(DetectionModeParameter.States.Frequency, TitleSource.StateFlag, "PI_ProcessDataIn_SubIndex1", MeasurementFactor, Unit.Millimeter, NumberFormat.OneDecimal, null, 100.0, 0.0),
                });
            // The alarm and quality bits sit in their own process data subindexes, separate from
            // the distance value in subindex 1.
            AttachSignal<AlarmStateSignal>().WithId("PI_ProcessDataIn_SubIndex21");
            AttachSignal<QualityBitStateSignal>().WithId("PI_ProcessDataIn_SubIndex22");
            // SSC1 is read from subindex 24 and SSC2 from 23, the reverse of their order here.
            // Keep each id paired with its own signal class.
            AttachSignal<Ssc1StateSignal>().WithId("PI_ProcessDataIn_SubIndex24");
            AttachSignal<Ssc2StateSignal>().WithId("PI_ProcessDataIn_SubIndex23");
        }
        protected override void AttachCommands()
        {
            AttachCommand<ApplicationResetCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<BackToBoxResetCommand>();
            // The zero position setting is declared as depending on this command, because teaching
            // sets a new zero position.
            AttachCommand<TeachZeroPositionCommand>().WithDependentParameter<ZeroPositionFloatParameter>();
            AttachCommand<TeachReflectorPositionCommand>();
            AttachCommand<TransparentReflectorResetCommand>();
            AttachCommand<StaticTeachSetPoint1Command>();
            AttachCommand<StaticTeachSetPoint2Command>();
            AttachCommand<LocatorStartCommand>();
            AttachCommand<LocatorStopCommand>();
            AttachCommand<ApplyTeachCommand>();
            AttachCommand<CancelTeachCommand>();
            AttachCommand<ConditionDataResetCommand>();
            AttachCommand<OperationTimeResetCommand>();
            AttachCommand<ExposureReserveHistogramResetCommand>();
            
            // Base commands are added after the sensor-specific ones.
            base.AttachCommands();
        }
        protected override void AttachParameters()
        {
            // Both SSC1 set points use the same device variable V_SSC1_Param. Change the id on
            // both if it ever changes.
            AttachParameter<Ssc1SetPoint1FloatParameter>()
                .WithVariableId("V_SSC1_Param")
                .WithUnit(Unit.Millimeter)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(MeasurementFactor);
            AttachParameter<Ssc1SetPoint2FloatParameter>()
                .WithVariableId("V_SSC1_Param")
                .WithUnit(Unit.Millimeter)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(MeasurementFactor);
            AttachParameter<Ssc1PolarityParameter>();
            // Device values 0, 1 and 2 replace the parameter's own state list. The same mapping is
            // repeated for SSC2 and must stay identical there.
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, SscSwitchModeParameterBase.States.NormallyOpen),
                    new DeviceState(1, SscSwitchModeParameterBase.States.NormallyClosed),
                    new DeviceState(2, SscSwitchModeParameterBase.States.Inactive),
                });
            // The SSC1 hysteresis width is sub-index 3 of V_SSC1_Config. Unlike the SSC2 width
            // below, no min or max limits are attached to it here.
            AttachParameter<Ssc1HysteresisWidthFloatParameter>()
                .WithVariableId("V_SSC1_Config")
                .WithSubIndex(3)
                .WithUnit(Unit.Millimeter)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(MeasurementFactor);

            AttachParameter<Ssc2SetPoint1FloatParameter>()
                .WithVariableId("V_SSC2_Param")
                .WithUnit(Unit.Millimeter)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(MeasurementFactor);
            AttachParameter<Ssc2SetPoint2FloatParameter>()
                .WithVariableId("V_SSC2_Param")
                .WithUnit(Unit.Millimeter)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(MeasurementFactor);
            AttachParameter<Ssc2PolarityParameter>();
            AttachParameter<Ssc2SwitchModeParameter>()
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, SscSwitchModeParameterBase.States.NormallyOpen),
                    new DeviceState(1, SscSwitchModeParameterBase.States.NormallyClosed),
                    new DeviceState(2, SscSwitchModeParameterBase.States.Inactive),
                });
            // Only the SSC2 hysteresis width carries limits, 0 to 24, set next to its factor and
            // unit.
            AttachParameter<Ssc2HysteresisWidthFloatParameter>()
                .WithVariableId("V_SSC2_Config")
                .WithSubIndex(3)
                .WithMinLimit(0.0)
                .WithMaxLimit(24.0)
                .WithUnit(Unit.Millimeter)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(MeasurementFactor);

            // Device values 1 and 2 select output channel 1 or 2 as the target of the next teach.
            AttachParameter<TeachChannelSelectionParameter>()
                .WithState(new DeviceState(1, TeachChannelSelectionParameter.States.OutputChannel1))
                .WithState(new DeviceState(2, TeachChannelSelectionParameter.States.OutputChannel2))
                .WithVariableId("V_SSP_TeachSelect")
                .WithSubIndex(1);

            AttachParameter<TeachStateParameter>()
                .WithVariableId("V_SSP_TeachResult")
                .WithSubIndex(1);
            AttachParameter<ZeroPositionFloatParameter>()
                .WithVariableId("V_SSP_ZeroPosition")
                .WithUnit(Unit.Millimeter)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(MeasurementFactor);
            // The near and far range are shown as left and right limits, matching an edge position
            // measured across the beam. They use the same factor and format as the set points.
            AttachParameter<NearRangeParameter>()
                .WithUnit(Unit.Millimeter)
                .WithFactor(MeasurementFactor)
                .WithNumberFormat(DistanceNumberFormat)
                .WithTitle("Left limit");
            AttachParameter<FarRangeParameter>()
                .WithUnit(Unit.Millimeter)
                .WithFactor(MeasurementFactor)
                .WithNumberFormat(DistanceNumberFormat)
                .WithTitle("Right limit");

            AttachParameter<MeasurementModeParameter>()
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, MeasurementModeParameter.States.Fast), //0x07
                    new DeviceState(1, MeasurementModeParameter.States.TransparentReflector), //0x0C
                    new DeviceState(2, MeasurementModeParameter.States.High), //0x02
                    new DeviceState(3, MeasurementModeParameter.States.TransparentObject), //0x0D
                    new DeviceState(4, MeasurementModeParameter.States.LowCrosstalk) //0x0E
                });
            // The first argument is the device value, so the listing order is not the device
            // order. Device values 1 and 7 to 9 have no state here, and EdgeNegative is 4 even
            // though it is listed after RadialDisplacement.
            AttachParameter<DetectionModeParameter>()
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0,DetectionModeParameter.States.EdgePosition), //0x02
                    new DeviceState(2,DetectionModeParameter.States.Window), //0x03
                    new DeviceState(3,DetectionModeParameter.States.RadialDisplacement), //0x07
                    new DeviceState(4,DetectionModeParameter.States.EdgeNegative), //0x01
                    new DeviceState(5,DetectionModeParameter.States.WindowPlus), //0x04
                    new DeviceState(6,DetectionModeParameter.States.WindowMinus), //0x05
                    new DeviceState(10,DetectionModeParameter.States.Frequency), //0x06
                });
            AttachParameter<DetectionThresholdParameter>()
                .WithUnit(Unit.Percentage);
            // The median and average filter lengths are sub-indexes 8 and 9 of the same device
            // variable V_OperationModes.
            AttachParameter<FilterMedianLengthParameter>()
                .WithVariableId("V_OperationModes")
                .WithSubIndex(8);
            AttachParameter<AverageFilterLengthParameter>()
                .WithVariableId("V_OperationModes")
                .WithSubIndex(9)
                .WithTitle("Average length");

            // Only device values 1, 2 and 4 are mapped, so value 3 has no state.
            AttachParameter<AnalogOutputAlarmModeParameter>()
                .WithTitle("Value after dropout")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(1, AnalogOutputAlarmModeParameter.States.HoldLastValue),
                    new DeviceState(2, AnalogOutputAlarmModeParameter.States.LowLimit),
                    new DeviceState(4, AnalogOutputAlarmModeParameter.States.HighLimit),
                });
            DeviceState outputCharacteristicDefaultState = new DeviceState(1, OutputCharacteristicParameter.States.Normal);
            // Device value 1 is Standard and 0 is Inverted, with Standard listed first.
            AttachParameter<OutputCharacteristicParameter>()
                .WithVariableId("V_AnalogOutputScale")
                .WithOverwritingStates(new[]
                {
                    outputCharacteristicDefaultState,
                    new DeviceState(0, OutputCharacteristicParameter.States.Inverted)
                });
            // Device values are 100, 101, 102 and 200, not a contiguous range. WithDefaultState
            // takes a device value, so 100 selects Standard and must stay one of the listed
            // values.
            AttachParameter<Sio1FunctionSelectionParameter>()
                .WithOverwritingStates(new[]
                {
                    new DeviceState(100,
                        SioFunctionSelectionParameterBase.States.Standard),
                    new DeviceState(200,
                        SioFunctionSelectionParameterBase.States.External),
                    new DeviceState(101,
                        SioFunctionSelectionParameterBase.States.Inactive),
                    new DeviceState(102,
                        SioFunctionSelectionParameterBase.States.TeachPin)
                })
                .WithDefaultState(100);
            AttachParameter<MeasurementRateParameter>();
            AttachParameter<ResponseDelayParameter>();

            AttachParameter<ExposureReserveParameter>()
                .WithVariableId("V_QualityValue");
            AttachParameter<SensorContaminationParameter>();
            AttachParameter<DeviceStateParameter>();
            AttachParameter<DetailedDeviceStateParameter>();
            AttachParameter<OperationTimePowerUpParameter>();
            AttachParameter<OperationTimeLifeTimeParameter>();
            AttachParameter<DeviceTemperatureParameter>()
                .WithVariableId("V_Temperature");
            AttachParameter<TemperatureOperationTimeMaxParameter>()
                .WithUnit(Unit.Celsius);
        }

        /// <summary>
        /// This sensor attaches no histogram parameter sets.
        /// </summary>
        protected override void AttachHistogramParameterSets()
        {
            return;
        }

        protected override void AttachValidators()
        {
            AttachValidator(new IoddValidator(1, 0, 0));
        }
       
        /// <summary>
        /// Builds the hint texts for both SSC channels in the Ready and Running teach states.
        /// Paragraphs are separated by "\n\v" and single line breaks by "\n".
        /// </summary>
        public static HintTextCollections CreateHintTextCollectionsForTeachBox()
        {
            var teachPointHintTextCollection = new DynamicTeachHintTextCollection();

            // Example: with a min of 10 and a max of 20, a 1-point teach gives SP 1 = (10 + 20) /
            // 2 = 15. A 2-point or window teach gives SP 1 = 10 and SP 2 = 20.
            teachPointHintTextCollection.SetHintTextFor(
                $"Press \"Start teach\" to start the data acquisition.{"\n\v"}The switch point(s) (SP 1/SP 2) will be defined based on the evaluated minimum and maximum value:{"\n\v"}«SP 1 = (min. value + max. value) / 2» for 1-Point teach or{"\n"}«SP 1 = min. value» and «SP 2 = max. value» for 2-Point/Window teach.",
                TeachStates.StartTeach, SscType.Irrelevant);
            teachPointHintTextCollection.SetHintTextFor(
                $"Run the process or move the object in front of the sensor.{ "\n\v" }" +
                $"Press \"Stop teach\" to stop the data acquisition.",
                TeachStates.Running, SscType.Irrelevant);

            return new HintTextCollections
            {
                DynamicTeachHintTextCollection = teachPointHintTextCollection,
            };
        }
    }
}
