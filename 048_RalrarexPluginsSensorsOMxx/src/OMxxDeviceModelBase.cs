/*
 * Builds the device model shared by the OMxx sensor variants by overriding the base model's
 * registration hooks. These hooks register signals, a line-profile blob, commands, parameters,
 * histogram parameter sets and a validator, each set up through fluent builder calls. All
 * distance-related items draw on one unit, one number format and one scaling factor, held in
 * constants so they stay consistent. ConvertDataToPoints is separate from the registration: it
 * turns raw profile bytes into chart points. A derived model extends the registration by
 * overriding a hook and calling the base implementation, as the voltage-output model does for
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Median;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Precision;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;

namespace Ralrarex.Plugins.Sensors.OMxx
{
    /// <summary>
    /// Abstract, so only a concrete variant such as the voltage-output model can be created. Both
    /// constructors forward their arguments unchanged to the base model.
    /// </summary>
    public abstract class OMxxDeviceModelBase : DeviceModelBase
    {

        /// <summary>
        /// Every distance-valued parameter below uses this format, so the display format changes in
        /// one place.
        /// </summary>
        private const NumberFormat DistanceNumberFormat = NumberFormat.Default;
        /// <summary>
        /// Applied to all distance parameters. The distance signal itself gets only the scaling
        /// factor, not this unit.
        /// </summary>
        private const Unit DistanceUnit = Unit.Millimeter;

        /// <summary>
        /// Public, so code outside the model can apply the same scale. Here it is given only to the
        /// distance signal and to the zero-position parameter.
        /// </summary>
        public const double DistanceScalingFactor = 0.001;

        /// <summary>
        /// Takes no sensor, unlike the protected overload.
        /// </summary>
        internal OMxxDeviceModelBase(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected OMxxDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Stays null until AttachBlobs assigns it, because the setter is private and no other
        /// member sets it.
        /// </summary>
        public BlobData LineProfileBlob { get; private set; }

        /// <summary>
        /// Decodes up to 128 signed 16-bit samples of two bytes each into points. X is the sample
        /// index and Y the sample value, and any bytes past the first 256 are ignored.
        /// </summary>
        public IEnumerable<Point> ConvertDataToPoints(byte[] data, bool isLittleEndian)
        {
            // Null yields an empty sequence. An empty array also yields an empty list, because
            // index 0 is already greater than Length - 2 = -2.
            if (data == null)
            {
                return Enumerable.Empty<Point>();
            }

            var result = new List<Point>();
            for (var i = 0; i < 128; i++)
            {
                var index = i * 2;
                // Stops at the first pair that would run past the end, so an odd trailing byte is
                // dropped. With 5 bytes, indices 0 and 2 give two points, and index 4 > 3 returns.
                if (index > data.Length - 2)
                {
                    return result;
                }

                // BitConverter reads in the host's byte order, so the unreversed path matches
                // little-endian data only on a little-endian host. On such a host, {0x01, 0x02}
                // gives 513 when read as little-endian, and 258 as big-endian after the reverse.
                var y = BitConverter.ToInt16(isLittleEndian ? data.Skip(index).Take(2).ToArray() : data.Skip(index).Take(2).Reverse().ToArray(), 0);
                result.Add(new Point(i, y));
            }

            return result;
        }

        protected override void AttachSignals()
        {
            // The raw distance gets only DistanceScalingFactor here; no unit or number format is
            // set on the signal.
            AttachSignal<DistanceValueSignal>()
                .WithFactor(DistanceScalingFactor);

            AttachSignal<AlarmStateSignal>();

            AttachSignal<Ssc1StateSignal>()
                .WithTitle("Switching output");

            AttachSignal<QualityBitStateSignal>();

            AttachSignal<FindMePdoSignal>();

            AttachSignal<LaserStatePdoSignal>();
        }

        protected override void AttachBlobs()
        {
            // AddItem's return value is stored so the blob is reachable through LineProfileBlob.
            // The constructor arguments are passed as written.
            LineProfileBlob = AddItem(new BlobData(unchecked((short)-4096), false));
        }

        protected override void AttachCommands()
        {
            // The sensor-specific commands are registered first and the base set last, so these
            // come before anything base.AttachCommands adds.
            AttachCommand<FactoryResetCommand>();

            AttachCommand<ApplyTeachCommand>();

            AttachCommand<CancelTeachCommand>();

            AttachCommand<ConditionDataResetCommand>();

            AttachCommand<DistanceHistogramResetCommand>();

            AttachCommand<OperationTimeResetCommand>();

            AttachCommand<ExposureReserveHistogramResetCommand>();

            AttachCommand<StaticTeachSetPoint1Command>();

            AttachCommand<StaticTeachSetPoint2Command>();

            // Links the zero-position parameter as a dependent of this teach command. That
            // parameter in turn has the two histogram range parameters as dependents, which forms
            // a chain from command to histogram range.
            AttachCommand<TeachZeroPositionCommand>()
                .WithDependentParameter<ZeroPositionParameter>();

            // Links both analog output point parameters, minimum and maximum, to this command.
            AttachCommand<SetAnalogOutScaleToMaxCommand>()
                .WithDependentParameter<MinOutputPointParameter>()
                .WithDependentParameter<MaxOutputPointParameter>();

            base.AttachCommands();
        }

        protected override void AttachParameters()
        {
            // Each DeviceState maps a raw device value to a named state. Here 2 is Auto and 0 is
            // Hardware, so the raw values are neither contiguous nor in listing order.
            AttachParameter<SamplingModeParameter>()
                .WithOverwritingStates(
                    new DeviceState(2, SamplingModeParameter.States.Auto),
                    new DeviceState(0, SamplingModeParameter.States.Hardware));

            // The accepted sampling time runs from 250 to 50000 milliseconds.
            AttachParameter<SamplingTimeParameter>()
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(250)
                .WithMaxLimit(50000);

            AttachParameter<NearRangeParameter>()
                .WithUnit(DistanceUnit)
                .WithNumberFormat(DistanceNumberFormat);

            AttachParameter<FarRangeParameter>()
                .WithUnit(DistanceUnit)
                .WithNumberFormat(DistanceNumberFormat);

            // Besides the distance unit and format, this is the only parameter given the scaling
            // factor. Its dependents, the histogram range start and end, are attached plainly at
            // the end of this method.
            AttachParameter<ZeroPositionParameter>()
                .WithDependentParameter<HistogramDistanceRangeStartLongParameter>()
                .WithDependentParameter<HistogramDistanceRangeEndLongParameter>()
                .WithUnit(DistanceUnit)
                .WithNumberFormat(DistanceNumberFormat)
                .WithFactor(DistanceScalingFactor);

            // Raw values 0 to 4 map in order to the five filter states.
            AttachParameter<PrecisionFilterParameter>()
                .WithOverwritingStates(
                    new DeviceState(0, PrecisionFilterParameter.States.Off),
                    new DeviceState(1, PrecisionFilterParameter.States.On),
                    new DeviceState(2, PrecisionFilterParameter.States.Advanced),
                    new DeviceState(3, PrecisionFilterParameter.States.Fast),
                    new DeviceState(4, PrecisionFilterParameter.States.Filter3x));

            AttachParameter<AverageFilterLengthParameter>()
                .WithTitle("Average length");

            AttachParameter<FilterMedianLengthParameter>()
                .WithTitle("Median length");

            AttachParameter<DropoutBehaviourParameter>()
                .WithOverwritingStates(
                    new DeviceState(0, DropoutBehaviourParameter.States.Invalid),
                    new DeviceState(1, DropoutBehaviourParameter.States.Clamped),
                    new DeviceState(2, DropoutBehaviourParameter.States.Last));

            AttachParameter<MinOutputPointParameter>()
                .WithNumberFormat(DistanceNumberFormat)
                .WithUnit(DistanceUnit);

            AttachParameter<MaxOutputPointParameter>()
                .WithNumberFormat(DistanceNumberFormat)
                .WithUnit(DistanceUnit);

            // Rising is raw 1 and Falling is raw 0, so the listing order differs from the raw
            // order.
            AttachParameter<OutputCharacteristicParameter>()
                .WithOverwritingStates(
                    new DeviceState(1, OutputCharacteristicParameter.States.Rising),
                    new DeviceState(0, OutputCharacteristicParameter.States.Falling));

            AttachParameter<ExposureReserveParameter>();

            AttachParameter<ResponseDelayParameter>();

            AttachParameter<MeasurementRateParameter>();

            AttachParameter<OperationTimePowerUpParameter>();

            AttachParameter<OperationTimeResettableParameter>();

            AttachParameter<OperationTimeLifeTimeParameter>();

            // Bound explicitly to variable V_DIDOSettings at subindex 2. Raw 100 selects Ssc1 and
            // 101 selects Ssc2.
            AttachParameter<DigitalOutput1SourceParameter>()
                .WithVariableId("V_DIDOSettings")
                .WithSubIndex(2)
                .WithTitle("Output signal source")
                .WithOverwritingStates(
                    new DeviceState(100, DigitalOutputSourceParameterBase.States.Ssc1),
                    new DeviceState(101, DigitalOutputSourceParameterBase.States.Ssc2));

            // The raw values here are long literals, unlike the int values in the other state
            // maps.
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithOverwritingStates(
                    new DeviceState(0L, SscSwitchModeParameterBase.States.DistanceMeasurement),
                    new DeviceState(1L, SscSwitchModeParameterBase.States.WindowMonitoring));

            AttachParameter<Ssc1PolarityParameter>()
                .WithOverwritingStates(
                    new DeviceState(1L, PolarityParameterBase.States.HighActive),
                    new DeviceState(0L, PolarityParameterBase.States.LowActive));

            AttachParameter<Ssc1SetPoint1FloatParameter>()
                .WithUnit(DistanceUnit)
                .WithNumberFormat(DistanceNumberFormat);

            AttachParameter<Ssc1SetPoint2FloatParameter>()
                .WithUnit(DistanceUnit)
                .WithNumberFormat(DistanceNumberFormat);

            // Hysteresis is limited to -500 through 500 in the shared distance unit.
            AttachParameter<HysteresisValueParameter>()
                .WithUnit(DistanceUnit)
                .WithMinLimit(-500)
                .WithMaxLimit(500)
                .WithNumberFormat(DistanceNumberFormat);

            // Dropout time is in microseconds, while the sampling time uses milliseconds.
            AttachParameter<DropoutTimeParameter>()
                .WithUnit(Unit.Microsecond);

            AttachParameter<DeviceStateParameter>();

            AttachParameter<HistogramDistanceRangeStartLongParameter>();

            AttachParameter<HistogramDistanceRangeEndLongParameter>();
        }

        protected override void AttachHistogramParameterSets()
        {
            // Both histogram sets use the same bin count of 20.
            AttachHistogramParameterSet<DistanceResettableHistogramParameterSet>()
                .WithNumberOfBins(20);

            AttachHistogramParameterSet<ExposureReserveResettableHistogramParameterSet>()
                .WithNumberOfBins(20);
        }

        protected override void AttachValidators()
        {
            // The only validator attached. Its three numeric arguments are passed as given.
            AttachValidator(new IoddValidator(1, 0, 0));
        }
    }
}
