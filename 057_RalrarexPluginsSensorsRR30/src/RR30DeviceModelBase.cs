/*
 * Defines the shared device model for RR30 sensors, built on the generic DeviceModelBase. It
 * registers the sensor's commands, parameters and one validator through the framework's
 * AttachCommand, AttachParameter and AttachValidator builders. Scaling, unit and range constants
 * are kept in one place so both switch-point channels are configured the same way. Set point and
 * FFT limits read the virtual DistanceMinRangeValue and DistanceMaxRangeValue at the moment
 * AttachParameters runs, so a subclass that overrides those getters supplies its own distance
 * range. AttachCommands registers the RR30 commands first and then calls the base implementation.
 */
namespace Ralrarex.Plugins.Sensors.RR30;


using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Utils;
using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;
using Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// Abstract, so each concrete RR30 variant derives from it and can override the distance range and
/// set point titles.
/// </summary>
public abstract class RR30DeviceModelBase : DeviceModelBase
{
	/// <summary>
	/// Each unit below is paired with the multiplier that turns a raw device integer into that
	/// unit; for quality, a raw 250 becomes 25.0 %.
	/// </summary>
	public const Unit QualityUnit = Unit.Percentage;
	public const double QualityScaleFactor = 0.1;

	/// <summary>
	/// Distance is carried in thousandths of a meter, so a raw 1500 becomes 1.5 m.
	/// </summary>
	public const Unit DistanceUnit = Unit.Meter;
	public const double DistanceScaleFactor = 0.001;

	public const Unit AmplitudeUnit = Unit.Percentage;
	public const double AmplitudeScaleFactor = 0.1;

	public const Unit FftUnit = Unit.Percentage;
	public const double FftScaleFactor = 0.1;

	/// <summary>
	/// Raw range limits, in device units before any factor is applied; velocity is symmetric around
	/// zero so it can carry either direction of motion.
	/// </summary>
	public const Unit VelocityUnit = Unit.MillimeterPerSecond;
	public const long VelocityMinRangeValue = -11000;
	public const long VelocityMaxRangeValue = 11000;
	public const long AmplitudeMinRangeValue = 0;
	public const long AmplitudeMaxRangeValue = 70;
	public const long SscCountMinRangeValue = 1;
	/// <summary>
	/// Declared as long but capped at int.MaxValue, the largest value the 32-bit counter set points
	/// may take.
	/// </summary>
	public const long SscCountMaxRangeValue = int.MaxValue;
	public const long QualityMinRangeValue = 0;
	public const long QualityMaxRangeValue = 60;
	public const long FftMinRangeValue = 0;
	public const long FftMaxRangeValue = 25;

	/// <summary>
	/// Protected and non-readonly so a subclass can retitle both near and far set points; the same
	/// text is used for SSC1 and SSC2.
	/// </summary>
	protected string _nearRangeTitle = "Switch point 1";
	protected string _farRangeTitle = "Switch point 2";

	protected RR30DeviceModelBase(
		ISensor sensor,
		IVariableSyncManager variableSyncManager,
		IDeviceCommandFactory deviceCommandFactory,
		IBuilderContainer builderContainer)
		: base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
	{
	}

	/// <summary>
	/// Auto-properties that default to 0; unless a subclass sets or overrides them, every distance
	/// set point is limited to 0..0.
	/// </summary>
	public virtual long DistanceMinRangeValue { get; set; }
	public virtual long DistanceMaxRangeValue { get; set; }

	/// <summary>
	/// The analog output's process value range is configured where the model has the analog output.
	/// </summary>
	public bool HasAnalogOutputProcessValueConfiguration() => HasAddition<AnalogOutputAddition>();

	/// <summary>
	/// OctetString 'ChartData' will be converted via client library.
	/// </summary>
	/// <param name="octetStringBytes">OctetString 'ChartData'</param>
	/// <returns>As an example -> No conversion is needed except of the scaling by 0.1.</returns>
	public IEnumerable<double> BytesToPointYValuesConversionFunc(byte[] octetStringBytes)
	{
		// Each unsigned byte (0..255) becomes 0.0..25.5, e.g. 200 becomes 20.0; the sequence is
		// lazy, so it is computed only when enumerated, and an empty array yields an empty
		// sequence.
		return octetStringBytes.Select(byteValue => byteValue * 0.1);
	}

	protected override void AttachSignals()
	{
	}

	/// <summary>
	/// WithDependentParameter links a command to the parameters whose values it changes, so the
	/// framework can associate those parameters with the command.
	/// </summary>
	protected override void AttachCommands()
	{
		AttachCommand<FactoryResetCommand>();

		// Each counter reset is linked only to the switch count of its own channel.
		AttachCommand<Ssc1CounterResetCommand>()
			.WithDependentParameter<Ssc1SwitchCountParameter>();

		AttachCommand<Ssc2CounterResetCommand>()
			.WithDependentParameter<Ssc2SwitchCountParameter>();

		AttachCommand<Ssc4CounterResetCommand>()
			.WithDependentParameter<Ssc4SwitchCountParameter>();

		// Teaching set point 1 touches set point 1 of SSC1 and SSC2 only; the SSC4 set points are
		// counts and are not linked here.
		AttachCommand<StaticTeachSetPoint1Command>()
			.WithDependentParameter<Ssc1SetPoint1Parameter>()
			.WithDependentParameter<Ssc2SetPoint1Parameter>();

		AttachCommand<StaticTeachSetPoint2Command>()
			.WithDependentParameter<Ssc1SetPoint2Parameter>()
			.WithDependentParameter<Ssc2SetPoint2Parameter>();

		// Apply and cancel list the same seven parameters, the four distance set points plus the
		// teach state and both teach flags, because either one ends a teach.
		AttachCommand<ApplyTeachCommand>()
			.WithDependentParameter<Ssc1SetPoint1Parameter>()
			.WithDependentParameter<Ssc1SetPoint2Parameter>()
			.WithDependentParameter<Ssc2SetPoint1Parameter>()
			.WithDependentParameter<Ssc2SetPoint2Parameter>()
			.WithDependentParameter<TeachStateParameter>()
			.WithDependentParameter<TeachFlagSp1Parameter>()
			.WithDependentParameter<TeachFlagSp2Parameter>();

		AttachCommand<CancelTeachCommand>()
			.WithDependentParameter<Ssc1SetPoint1Parameter>()
			.WithDependentParameter<Ssc1SetPoint2Parameter>()
			.WithDependentParameter<Ssc2SetPoint1Parameter>()
			.WithDependentParameter<Ssc2SetPoint2Parameter>()
			.WithDependentParameter<TeachStateParameter>()
			.WithDependentParameter<TeachFlagSp1Parameter>()
			.WithDependentParameter<TeachFlagSp2Parameter>();

		AttachCommand<StoreStatisticDataCommand>();

		AttachCommand<ConditionDataResetCommand>();

		// Called last, so anything the base class attaches comes after the RR30 commands.
		base.AttachCommands();
	}

	protected override void AttachParameters()
	{
		AttachParameter<Ssc1SwitchCountParameter>();

		AttachParameter<Ssc1ReleaseDelayParameter>();
		AttachParameter<Ssc1ResponseDelayParameter>();

		AttachParameter<Ssc1PulseDurationParameter>();

		AttachParameter<Ssc1PolarityParameter>();
		AttachParameter<Ssc1HysteresisAlignmentModeParameter>();
		AttachParameter<Ssc1PulseDurationModeParameter>();

		// The limits are raw values checked before scaling; with factor 0.001 a raw limit of 5000
		// is shown as 5 m.
		AttachParameter<Ssc1SetPoint1Parameter>()
			.WithMinLimit(DistanceMinRangeValue)
			.WithMaxLimit(DistanceMaxRangeValue)
			.WithFactor(DistanceScaleFactor)
			.WithUnit(DistanceUnit)
			.WithTitle(_nearRangeTitle);

		AttachParameter<Ssc1SetPoint2Parameter>()
			.WithMinLimit(DistanceMinRangeValue)
			.WithMaxLimit(DistanceMaxRangeValue)
			.WithFactor(DistanceScaleFactor)
			.WithUnit(DistanceUnit)
			.WithTitle(_farRangeTitle);

		AttachParameter<Ssc1HysteresisWidthParameter>()
			.WithUnit(Unit.Percentage);

		// Only raw states 0 and 2 are offered, so raw 1 is not selectable on this channel;
		// SortStates orders the list, and the teach mode is linked because it depends on the
		// switch mode.
		AttachParameter<Ssc1SwitchModeParameter>()
			.WithState(new DeviceState(0, Ssc1SwitchModeParameter.States.PulsedWidth))
			.WithState(new DeviceState(2, Ssc1SwitchModeParameter.States.Window))
			.SortStates()
			.WithDependentParameter<TeachModeParameter>();

		AttachParameter<Ssc2SwitchCountParameter>();

		AttachParameter<Ssc2ReleaseDelayParameter>();
		AttachParameter<Ssc2ResponseDelayParameter>();

		AttachParameter<Ssc2PulseDurationParameter>();

		AttachParameter<Ssc2PolarityParameter>();
		AttachParameter<Ssc2HysteresisAlignmentModeParameter>();
		AttachParameter<Ssc2PulseDurationModeParameter>();

		AttachParameter<Ssc2SetPoint1Parameter>()
			.WithMinLimit(DistanceMinRangeValue)
			.WithMaxLimit(DistanceMaxRangeValue)
			.WithFactor(DistanceScaleFactor)
			.WithUnit(DistanceUnit)
			.WithTitle(_nearRangeTitle);

		AttachParameter<Ssc2SetPoint2Parameter>()
			.WithMinLimit(DistanceMinRangeValue)
			.WithMaxLimit(DistanceMaxRangeValue)
			.WithFactor(DistanceScaleFactor)
			.WithUnit(DistanceUnit)
			.WithTitle(_farRangeTitle);

		// Unlike SSC1, the hysteresis width of SSC2 is given an explicit sub-index of 11.
		AttachParameter<Ssc2HysteresisWidthParameter>()
			.WithSubIndex(11)
			.WithUnit(Unit.Percentage);

		AttachParameter<Ssc2SwitchModeParameter>()
			.WithState(new DeviceState(0, Ssc1SwitchModeParameter.States.PulsedWidth))
			.WithState(new DeviceState(2, Ssc1SwitchModeParameter.States.Window))
			.SortStates()
			.WithDependentParameter<TeachModeParameter>();

		AttachParameter<Ssc4SwitchCountParameter>();

		AttachParameter<Ssc4ReleaseDelayParameter>();
		AttachParameter<Ssc4ResponseDelayParameter>();

		AttachParameter<Ssc4PulseDurationParameter>();

		AttachParameter<Ssc4PolarityParameter>();

		AttachParameter<Ssc4PulseDurationModeParameter>();
		AttachParameter<Ssc4AutoResetModeParameter>();

		// The counter channel offers three states, including raw 1, and keeps them in the order
		// added because no SortStates is called.
		AttachParameter<Ssc4SwitchModeParameter>()
			.WithState(new DeviceState(0, Ssc4SwitchModeParameter.States.PulsedWidth))
			.WithState(new DeviceState(1, Ssc4SwitchModeParameter.States.NormallyClosed))
			.WithState(new DeviceState(2, Ssc4SwitchModeParameter.States.Window));

		// SSC4 set points are switch counts, not distances: they take the counter range with no
		// factor or unit, so a value of 0 is below the minimum.
		AttachParameter<Ssc4SetPoint1Parameter>()
			.WithMinLimit(1)
			.WithMaxLimit(SscCountMaxRangeValue);

		AttachParameter<Ssc4SetPoint2Parameter>()
			.WithMinLimit(1)
			.WithMaxLimit(SscCountMaxRangeValue);

		// Only raw source values 2 and 3 are offered.
		AttachParameter<Ssc4SourceSelectionParameter>()
			.WithState(new DeviceState(2, Ssc4SourceSelectionParameter.States.Autonomous))
			.WithState(new DeviceState(3, Ssc4SourceSelectionParameter.States.DependsOnSpSource));

		AttachParameter<MdcMinRangeParameter>();

		AttachParameter<MdcMaxRangeParameter>();

		AttachParameter<MdcScaleExponentParameter>();

		// Overwriting states replace the parameter's own state list with this code-to-unit table;
		// the default 1997 resolves to Hertz through the last entry.
		AttachParameter<MdcUnitCodeParameter>()
			.WithOverwritingStates(new List<DeviceState>
			{
				new(1010, Unit.None),
				new(1013, Unit.Meter),
				new(1014, Unit.Millimeter),
				new(1061, Unit.MeterPerSecond),
				new(1062, Unit.MillimeterPerSecond),
				new(1383, Unit.Percentage),
				new(1997, Unit.Hertz)
			})
			.WithDefaultState(1997);

		AttachParameter<TeachFlagSp1Parameter>();

		AttachParameter<TeachFlagSp2Parameter>();

		// Polled every 1000 ms so teach progress is refreshed while a teach runs.
		AttachParameter<TeachStateParameter>()
			.WithUpdateIntervalMs(1000);

		// Points this parameter at sub-index 2 of V_OutputSettings and maps raw 100, 200 and 400
		// to their output sources; other raw values have no state here.
		AttachParameter<DigitalOutput1SourceParameter>()
			.WithVariableId("V_OutputSettings")
			.WithSubIndex(2)
			.WithOverwritingStates(new List<DeviceState>
			{
				new(100, DigitalOutput1SourceParameter.States.Ssc2),
				new(200, DigitalOutput1SourceParameter.States.Sc),
				new(400, DigitalOutput1SourceParameter.States.Static1Point),
			});

		AttachParameter<SensitivityLevelParameter>();

		AttachParameter<OutputFilterTimeParameter>();

		// Only the meter scaling is applied to the distance bounds; no unit or limits are set.
		AttachParameter<MinDistanceParameter>()
			.WithFactor(DistanceScaleFactor);

		AttachParameter<MaxDistanceParameter>()
			.WithFactor(DistanceScaleFactor);

		// Limits 0..60 are raw, and with factor 0.1 a raw 60 is shown as 6.0 %; the value is
		// polled once per second.
		AttachParameter<QualityValueLongParameter>()
			.WithUpdateIntervalMs(1000)
			.WithFactor(QualityScaleFactor)
			.WithMinLimit(QualityMinRangeValue)
			.WithMaxLimit(QualityMaxRangeValue)
			.WithUnit(QualityUnit);

		AttachParameter<QualityBitThresholdLongParameter>()
			.WithFactor(QualityScaleFactor)
			.WithUnit(QualityUnit);

		AttachParameter<DeviceStateParameter>();
		AttachParameter<DetailedDeviceStateParameter>();

		AttachParameter<FftNumberOfDataSamplesParameter>();
		AttachParameter<FftDataSamplesParameter>();

		AttachParameter<FftRangeEndParameter>();
		// The start of the FFT range is bounded by the distance maximum, while the end is attached
		// without limits.
		AttachParameter<FftRangeStartParameter>().WithMinLimit(0)
			.WithMaxLimit(DistanceMaxRangeValue);

		// Both peak thresholds use a literal 0.1 factor, so a raw 35 reads as 3.5.
		AttachParameter<ThresholdPeakDetectionOnParameter>()
			.WithFactor(0.1);

		AttachParameter<ThresholdPeakDetectionOffParameter>()
			.WithFactor(0.1);

		AttachParameter<DataStorageLockParameter>();
	}

	protected override void AttachValidators()
	{
		// The only validator attached; its three arguments are passed through unchanged.
		AttachValidator(new IoddValidator(1, 0, 0));
	}
}
