/*
 * Builds the device model for a distance-measuring sensor family. It registers process-data
 * signals, commands, parameters and histogram parameter sets through the Attach methods of
 * UxxxDeviceModelBase, and sets IO-Link variable IDs, subindices, scaling, units and
 * raw-value-to-state maps with fluent builder calls. The four protected overrides only describe
 * the model and read no device data themselves, so the base class decides when and in what order
 * they run. Several pieces depend on each other across methods: the MDC source states pick the
 * measurement signal description, the SSC1 set points are what the teach commands affect, and the
 * distance histogram set goes with its reset command.
 */
using PerturbationDistanceParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.PerturbationDistanceParameter;
using ActualPowerSupplyVoltageParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.ActualPowerSupplyVoltageParameter;
using SscHysteresisAlignmentModeParameterBase = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SscHysteresisAlignmentModeParameterBase;
using System.Collections.Generic;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

using DeviceStateParameterSet = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets.DeviceTemperatureLifetimeHistogramParameterSet;
using PowerSupplyVoltageParameterSet = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets.PowerSupplyVoltageLifetimeHistogramParameterSet;
using DistanceResettableHistogramParameterSet = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets.DistanceResettableHistogramParameterSet;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;

namespace Ralrarex.Plugins.Sensors.Uxxx.Bases
{
	/// <summary>
	/// Abstract base shared by concrete sensor models. Both constructors only forward their
	/// arguments to UxxxDeviceModelBase: the internal one takes no sensor, and the protected one
	/// takes the ISensor in use.
	/// </summary>
	public abstract class UF300DeviceModelBase : UxxxDeviceModelBase
	{
		/// <summary>
		/// Multiplies raw distance values before display, together with DistanceUnit. For example,
		/// a raw 15000 is shown as 15.00 mm with NumberFormat.TwoDecimal. The measurement signal, the SSC1
		/// and SSC2 set points and the perturbation distance all use it, so changing it rescales
		/// all of them at once.
		/// </summary>
		public const float DistanceFactor = 0.001f;

		/// <summary>
		/// Unit shown next to every value scaled by DistanceFactor. The two constants are passed
		/// together wherever a raw distance is shown, so the factor and the unit have to be changed
		/// as a pair.
		/// </summary>
		public const Unit DistanceUnit = Unit.Millimeter;

		#region Constructors

		/// <summary>
		/// Create instance.
		/// </summary>
		/// <param name="variableSyncManager">IO-Link variable synchronization manager.</param>
		/// <param name="deviceCommandFactory">Device command factory.</param>
		/// <param name="builderContainer">Device model component container builder.</param>
		internal UF300DeviceModelBase(IVariableSyncManager variableSyncManager,
									  IDeviceCommandFactory deviceCommandFactory,
									  IBuilderContainer builderContainer) : base(variableSyncManager,
																				 deviceCommandFactory,
																				 builderContainer)
		{
			// No implementation.
		}

		/// <summary>
		/// Create instance.
		/// </summary>
		/// <param name="sensor">Currently used UF300 sensor.</param>
		/// <param name="variableSyncManager">IO-Link variable synchronization manager.</param>
		/// <param name="deviceCommandFactory">Device command factory.</param>
		/// <param name="builderContainer">Device model component container builder.</param>
		protected UF300DeviceModelBase(ISensor sensor,
									   IVariableSyncManager variableSyncManager,
									   IDeviceCommandFactory deviceCommandFactory,
									   IBuilderContainer builderContainer) : base(sensor,
																				  variableSyncManager,
																				  deviceCommandFactory,
																				  builderContainer)
		{
			// No implementation.
		}

		#endregion

		#region Overrides to attach UxxxDeviceModelBase internals

		/// <summary>
		/// Attach signals.
		/// </summary>
		protected override void AttachSignals()
		{
			// The measurement value signal has one NumericSignalDescription per MDC source, and
			// the current state of IMdcSourceParameter picks which one applies. All four read
			// subindex 1 of the same process-data variable, so the same raw number is scaled and
			// labelled according to the selected source. For example, with the source at Distance
			// (device value 1 in AttachParameters), a raw 2500 is shown as 2.50 mm. With
			// SupplyVoltage (device value 3), a raw 24 is shown as 24 V in integer format.
			base.AttachSignal<MeasurementValueSignal>().WithMultipleSources(base.GetParameter<IMdcSourceParameter>(),
																			new List<NumericSignalDescription>()
																					{
																						new NumericSignalDescription(
																							MdcSourceParameter.States.Distance,
																							TitleSource.StateFlag,
																							"PI_SSP_PDI48_MSDC48_SubIndex1",
																							DistanceFactor,
																							DistanceUnit,
																							NumberFormat.TwoDecimal,
																							null,
																							100,
																							0),
																						new NumericSignalDescription(
																							MdcSourceParameter.States.ProcessTemperature,
																							TitleSource.StateFlag,
																							"PI_SSP_PDI48_MSDC48_SubIndex1",
																							1f,
																							Unit.Celsius,
																							NumberFormat.Integer,
																							null,
																							100,
																							0),
																						new NumericSignalDescription(
																							MdcSourceParameter.States.SupplyVoltage,
																							TitleSource.StateFlag,
																							"PI_SSP_PDI48_MSDC48_SubIndex1",
																							1f,
																							Unit.Volt,
																							NumberFormat.Integer,
																							null,
																							100,
																							0),
			                                                            new NumericSignalDescription(
			                                                            MdcSourceParameter.States.OperatingHours,
			                                                            TitleSource.StateFlag,
			                                                            "PI_SSP_PDI48_MSDC48_SubIndex1",
			                                                            1f,
			                                                            Unit.Celsius,
			                                                            NumberFormat.Integer,
			                                                            null,
			                                                            100,
			                                                            0)
																					});

			// The other input process-data subindexes each map to one signal. The binding is by ID
			// and not by call order: subindex 7 belongs to the SSC4 state, even though it is
			// attached before the uncertainty and alarm signals at 5 and 6.
			base.AttachSignal<ScaleSignal>().WithId("PI_SSP_PDI48_MSDC48_SubIndex2");
			base.AttachSignal<Ssc1StateSignal>().WithId("PI_SSP_PDI48_MSDC48_SubIndex3");
			base.AttachSignal<Ssc2StateSignal>().WithId("PI_SSP_PDI48_MSDC48_SubIndex4");
            base.AttachSignal<Ssc4StateSignal>().WithId("PI_SSP_PDI48_MSDC48_SubIndex7");
            base.AttachSignal<UncertaintyBitStateSignal>().WithId("PI_SSP_PDI48_MSDC48_SubIndex5");
			base.AttachSignal<AlarmStateSignal>().WithId("PI_SSP_PDI48_MSDC48_SubIndex6");
			
			// Unlike every other signal in this method, the CSC PDO signal is attached without a
			// WithId call.
			base.AttachSignal<CscPdoSignal>();
			// The find-me and trigger signals bind to subindexes 2 and 3 of the PO_SSP_PDO8_CSC
			// variable, not of the PDI48 variable the signals above use.
			base.AttachSignal<FindMePdoSignal>().WithId("PO_SSP_PDO8_CSC_SubIndex2");
			base.AttachSignal<TriggerPdoSignal>().WithId("PO_SSP_PDO8_CSC_SubIndex3");
		}

		/// <summary>
		/// Attach commands.
		/// </summary>
		protected override void AttachCommands()
		{
			// Factory Settings
			base.AttachCommand<ApplicationResetCommand>();
			// The factory-setting resets declare no dependent parameters. The counter and teach
			// commands below do declare them.
			base.AttachCommand<FactoryResetCommand>();
			base.AttachCommand<BackToBoxResetCommand>();

			// SSC Counters.
			base.AttachCommand<Ssc1CounterResetCommand>()
				.WithDependentParameter<Ssc1SwitchCountParameter>();
			// Each counter reset names the switch-count parameter it affects through
			// WithDependentParameter. The same Ssc1, Ssc2 and Ssc4 count parameter types are
			// attached in AttachParameters, so renaming or dropping one should be done in both
			// methods.
			base.AttachCommand<Ssc2CounterResetCommand>()
				.WithDependentParameter<Ssc2SwitchCountParameter>();
            // SSC4 has a counter reset just like SSC1 and SSC2. Both static teach commands that
            // follow depend on SSC1 set points only; no teach command here lists an SSC2 or SSC4
            // set point.
            base.AttachCommand<Ssc4CounterResetCommand>()
                .WithDependentParameter<Ssc4SwitchCountParameter>();

            // SP1 teach commands.
            base.AttachCommand<StaticTeachSetPoint1Command>()
				.WithDependentParameter<Ssc1SetPoint1Parameter>();

			// SP2 teach commands.
			base.AttachCommand<StaticTeachSetPoint2Command>()
				.WithDependentParameter<Ssc1SetPoint2Parameter>();

            // Condition Data
            base.AttachCommand<ConditionDataResetCommand>();
            // The condition-data resets, and the distance histogram reset after them, are attached
            // without dependent parameters. That includes the temperature, voltage and
            // operation-time resets, even though the min/max and time parameters they relate to
            // are attached in AttachParameters.
            base.AttachCommand<DeviceTemperatureResetCommand>();
            base.AttachCommand<PowerSupplyVoltageResetCommand>();
            base.AttachCommand<OperationTimeResetCommand>();

            // Histogram
            base.AttachCommand<DistanceHistogramResetCommand>();
		}

		/// <summary>
		/// Attach parameters.
		/// </summary>
		protected override void AttachParameters()
		{
			// MDC
			base.AttachParameter<DistanceParameter>();

			// Switching signals.
			base.AttachParameter<Ssc1SwitchCountParameter>();
			base.AttachParameter<Ssc2SwitchCountParameter>();
            base.AttachParameter<Ssc4SwitchCountParameter>();

            // All four MDC descriptor parameters use the one variable ID V_SSP_MDC_Descriptor, and
            // none of them sets a subindex here. Only the parameter type tells them apart.
            base.AttachParameter<MdcMinRangeParameter>().WithVariableId("V_SSP_MDC_Descriptor");
			base.AttachParameter<MdcMaxRangeParameter>().WithVariableId("V_SSP_MDC_Descriptor");
			base.AttachParameter<MdcScaleExponentParameter>().WithVariableId("V_SSP_MDC_Descriptor");
			base.AttachParameter<MdcUnitCodeParameter>().WithVariableId("V_SSP_MDC_Descriptor");

			// Maps raw device values 1 to 4 onto the four MDC source states. The same states key
			// the signal descriptions in AttachSignals. A state added here without a matching
			// NumericSignalDescription there leaves that source with no description in the
			// measurement signal's list.
			base.AttachParameter<MdcSourceParameter>()
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(1,
															MdcSourceParameter.States.Distance),
											new DeviceState(2,
															MdcSourceParameter.States.ProcessTemperature),
											new DeviceState(3,
															MdcSourceParameter.States.SupplyVoltage),
											new DeviceState(4,
															MdcSourceParameter.States.OperatingHours),
										});


			// SSC1
			base.AttachParameter<Ssc1SetPoint1Parameter>()
				.WithVariableId("V_SSP_SSC01_Param")
				.WithFactor(DistanceFactor)
				.WithUnit(DistanceUnit)
				.WithNumberFormat(NumberFormat.TwoDecimal);
			// Both SSC1 set points live in V_SSP_SSC01_Param and are scaled exactly like the
			// measured distance, so a set point reads in the same millimetres as the measurement.
			// For example, a raw 30000 is shown as 30.00 mm.
			base.AttachParameter<Ssc1SetPoint2Parameter>()
				.WithVariableId("V_SSP_SSC01_Param")
				.WithFactor(DistanceFactor)
				.WithUnit(DistanceUnit)
				.WithNumberFormat(NumberFormat.TwoDecimal);
			// Polarity and switch mode both read V_SSP_SSC01_Config. Raw 0 means normally open and
			// raw 1 means normally closed.
			base.AttachParameter<Ssc1PolarityParameter>()
				.WithVariableId("V_SSP_SSC01_Config")
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0, PolarityParameterBase.States.NormallyOpen),
											new DeviceState(1, PolarityParameterBase.States.NormallyClose)
										});
			// Raw 0 disables the channel. Values 1 to 4 alternate between hysteresis and window
			// mode: 1 and 2 are normally open, 3 and 4 are normally closed.
			base.AttachParameter<Ssc1SwitchModeParameter>()
				.WithVariableId("V_SSP_SSC01_Config")
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0, SscSwitchModeParameterBase.States.Disabled),
											new DeviceState(1, SscSwitchModeParameterBase.States.HysteresisNormallyOpen),
											new DeviceState(2, SscSwitchModeParameterBase.States.WindowNormallyOpen),
											new DeviceState(3, SscSwitchModeParameterBase.States.HysteresisNormallyClose),
											new DeviceState(4, SscSwitchModeParameterBase.States.WindowNormallyClose)
										});
			// The hysteresis alignment lives in the separate V_SSC_HysteresisSettings variable,
			// which both channels share. SSC1 uses subindex 1 and SSC2 uses subindex 11, and raw
			// values 0 to 3 select SP1, SP2, both, or equidistant alignment.
			base.AttachParameter<Ssc1HysteresisAlignmentModeParameter>()
				.WithVariableId("V_SSC_HysteresisSettings")
				.WithSubIndex(1)
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0,
															SscHysteresisAlignmentModeParameterBase.States.SP1),
											new DeviceState(1,
															SscHysteresisAlignmentModeParameterBase.States.SP2),
											new DeviceState(2,
															SscHysteresisAlignmentModeParameterBase.States.SP1AndSP2),
											new DeviceState(3,
															SscHysteresisAlignmentModeParameterBase.States.Equidistant)
										});
			// The width is subindex 3 of the SSC1 config variable, limited to 0 through 99 and
			// shown as a percentage rather than a distance, so DistanceFactor does not apply to
			// it.
			base.AttachParameter<Ssc1HysteresisWidthParameter>()
				.WithVariableId("V_SSP_SSC01_Config")
				.WithSubIndex(3)
				.WithMinLimit(0)
				.WithMaxLimit(99)
				.WithUnit(Unit.Percentage);
			// The delay and pulse parameters of SSC1 get no builder calls here. Unlike the set
			// points, they get no variable ID, factor or unit in this file.
			base.AttachParameter<Ssc1ReleaseDelayParameter>();
			base.AttachParameter<Ssc1ResponseDelayParameter>();
			base.AttachParameter<Ssc1PulseDurationParameter>();
			base.AttachParameter<Ssc1PulseDurationModeParameter>();

			// SSC2
			base.AttachParameter<Ssc2SetPoint1Parameter>()
				.WithVariableId("V_SSP_SSC02_Param")
				.WithFactor(DistanceFactor)
				.WithUnit(DistanceUnit)
				.WithNumberFormat(NumberFormat.TwoDecimal);
			base.AttachParameter<Ssc2SetPoint2Parameter>()
				.WithVariableId("V_SSP_SSC02_Param")
				.WithFactor(DistanceFactor)
				.WithUnit(DistanceUnit)
				.WithNumberFormat(NumberFormat.TwoDecimal);
			base.AttachParameter<Ssc2PolarityParameter>()
				.WithVariableId("V_SSP_SSC02_Config")
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0, PolarityParameterBase.States.NormallyOpen),
											new DeviceState(1, PolarityParameterBase.States.NormallyClose)
										});
			base.AttachParameter<Ssc2SwitchModeParameter>()
				.WithVariableId("V_SSP_SSC02_Config")
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0, SscSwitchModeParameterBase.States.Disabled),
											new DeviceState(1, SscSwitchModeParameterBase.States.HysteresisNormallyOpen),
											new DeviceState(2, SscSwitchModeParameterBase.States.WindowNormallyOpen),
											new DeviceState(3, SscSwitchModeParameterBase.States.HysteresisNormallyClose),
											new DeviceState(4, SscSwitchModeParameterBase.States.WindowNormallyClose)
										});
			// SSC2 repeats the SSC1 setup with its own variables. The one deviation is the
			// hysteresis alignment, which sits at subindex 11 of the variable SSC1 uses at
			// subindex 1.
			base.AttachParameter<Ssc2HysteresisAlignmentModeParameter>()
				.WithVariableId("V_SSC_HysteresisSettings")
				.WithSubIndex(11)
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0,
															SscHysteresisAlignmentModeParameterBase.States.SP1),
											new DeviceState(1,
															SscHysteresisAlignmentModeParameterBase.States.SP2),
											new DeviceState(2,
															SscHysteresisAlignmentModeParameterBase.States.SP1AndSP2),
											new DeviceState(3,
															SscHysteresisAlignmentModeParameterBase.States.Equidistant)
										});
			// Subindex 3 here refers to V_SSP_SSC02_Config, so it does not clash with the SSC1
			// width that also uses subindex 3.
			base.AttachParameter<Ssc2HysteresisWidthParameter>()
				.WithVariableId("V_SSP_SSC02_Config")
				.WithSubIndex(3)
				.WithMinLimit(0)
				.WithMaxLimit(99)
				.WithUnit(Unit.Percentage);
			base.AttachParameter<Ssc2ReleaseDelayParameter>();
			base.AttachParameter<Ssc2ResponseDelayParameter>();
			base.AttachParameter<Ssc2PulseDurationParameter>();
			base.AttachParameter<Ssc2PulseDurationModeParameter>();

			// SSC4
			base.AttachParameter<Ssc4SetPoint1Parameter>();
			// The SSC4 set points are attached without DistanceFactor, DistanceUnit or a number
			// format, unlike SSC1 and SSC2. Their source, mapped on the next call, is temperature
			// or supply voltage rather than distance.
			base.AttachParameter<Ssc4SetPoint2Parameter>();
			base.AttachParameter<Ssc4PolarityParameter>();
			// Only raw values 2 and 3 are mapped, to temperature and supply voltage. Raw 0 and 1
			// get no state from this list.
			base.AttachParameter<Ssc4SourceSelectionParameter>()
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(2,
															Ssc4SourceSelectionParameter.States.Temperature),
											new DeviceState(3,
															Ssc4SourceSelectionParameter.States.SupplyVoltage)
										});
			// The auto-reset mode and the delay and pulse parameters of SSC4 take no builder
			// settings here, matching the plain SSC1 and SSC2 timing parameters.
			base.AttachParameter<Ssc4AutoResetModeParameter>();
			base.AttachParameter<Ssc4ReleaseDelayParameter>();
			base.AttachParameter<Ssc4ResponseDelayParameter>();
			base.AttachParameter<Ssc4PulseDurationParameter>();
			base.AttachParameter<Ssc4PulseDurationModeParameter>();

			// Teaching
			base.AttachParameter<TeachChannelSelectionParameter>()
				.WithVariableId("V_SSP_TI_TeachSelect")
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0,
															TeachChannelSelectionParameter.States.Disabled),
											new DeviceState(1, TeachChannelSelectionParameter.States.Sp1),
											new DeviceState(2, TeachChannelSelectionParameter.States.Sp2)
										});
			// The teach state and both teach flags read the same V_SSP_TI_TeachResult variable.
			// The channel selection above it maps raw 0, 1 and 2 to disabled, SP1 and SP2.
			base.AttachParameter<TeachStateParameter>().WithVariableId("V_SSP_TI_TeachResult");
			base.AttachParameter<TeachFlagSp1Tp1Parameter>()
				.WithVariableId("V_SSP_TI_TeachResult");
			base.AttachParameter<TeachFlagSp2Tp1Parameter>()
				.WithVariableId("V_SSP_TI_TeachResult");

			// Filter
			base.AttachParameter<AverageFilterLengthParameter>().WithUnit(Unit.Millisecond);

			// Perturbation time filter
			base.AttachParameter<PerturbationTimeParameter>().WithUnit(Unit.Millisecond);

			// Perturbation distance filter
			base.AttachParameter<PerturbationDistanceParameter>()
				.WithFactor(DistanceFactor)
				.WithUnit(DistanceUnit)
				.WithNumberFormat(NumberFormat.TwoDecimal);

			// Temperature 2.1
			base.AttachParameter<TemperatureModeParameter>();
			// The environmental temperature takes its unit from TemperatureUnitParameter, which is
			// attached on the next line, rather than from a fixed Unit value.
			base.AttachParameter<EnvironmentalTemperatureParameter>()
				.WithUnitProvidingParameter<TemperatureUnitParameter>();
			base.AttachParameter<TemperatureUnitParameter>();

			// Operating time 2.1
			base.AttachParameter<OperationTimeUnitParameter>();

			// Output1 2.1
			base.AttachParameter<DigitalOutput1CircuitParameter>().WithVariableId("V_OutputSettings");
			// Output 1 source and circuit share V_OutputSettings. The source uses single WithState
			// calls instead of an overwriting list, mapping raw 100, 200 and 400 to SSC1, SSC2 and
			// SSC4.
			base.AttachParameter<DigitalOutput1SourceParameter>()
				.WithVariableId("V_OutputSettings")
				.WithState(new DeviceState(100, DigitalOutputSourceParameterBase.States.Ssc1))
				.WithState(new DeviceState(200, DigitalOutputSourceParameterBase.States.Ssc2))
				.WithState(new DeviceState(400, DigitalOutputSourceParameterBase.States.Ssc4));

			// Teaching
			base.AttachParameter<LocalTeachModeParameter>()
				.WithOverwritingStates(new List<DeviceState>
										{
											new DeviceState(0, LocalTeachModeParameter.States.Point),
											new DeviceState(1, LocalTeachModeParameter.States.Window)
										});
			// Local teach mode maps raw 0 to point and raw 1 to window. The Q-teach timeout is
			// attached with no further settings.
			base.AttachParameter<QTeachTimeOutParameter>();

			// LED 2.1
			base.AttachParameter<GreenLedModeParameter>();
			base.AttachParameter<YellowLedModeParameter>();
			base.AttachParameter<BlueLedModeParameter>();

			// Diagnostic 2.1
			base.AttachParameter<DeviceStateParameter>();
			// Both the summary device state and the detailed device state are attached without
			// variable IDs or state maps.
			base.AttachParameter<DetailedDeviceStateParameter>();

			// Temperatures 2.1
			base.AttachParameter<DeviceTemperatureParameter>().WithUnitProvidingParameter<TemperatureUnitParameter>();
			// Like the device temperature, every resettable and lifetime temperature extreme
			// follows TemperatureUnitParameter. Switching that one parameter's unit therefore
			// affects all five readings.
			base.AttachParameter<TemperatureResettableMinParameter>().WithUnitProvidingParameter<TemperatureUnitParameter>();
			base.AttachParameter<TemperatureResettableMaxParameter>().WithUnitProvidingParameter<TemperatureUnitParameter>();
			base.AttachParameter<TemperatureLifeTimeMinParameter>().WithUnitProvidingParameter<TemperatureUnitParameter>();
			base.AttachParameter<TemperatureLifeTimeMaxParameter>().WithUnitProvidingParameter<TemperatureUnitParameter>();

			// Voltages 2.1
			base.AttachParameter<ActualPowerSupplyVoltageParameter>();
			// The voltage parameters get no unit provider or unit call here, in contrast to the
			// temperature group above.
			base.AttachParameter<PowerSupplyResettableMinVoltageParameter>();
			base.AttachParameter<PowerSupplyResettableMaxVoltageParameter>();
			base.AttachParameter<PowerSupplyLifeTimeMinVoltageParameter>();
			base.AttachParameter<PowerSupplyLifeTimeMaxVoltageParameter>();

			// Operation times 2.1
			base.AttachParameter<BootCyclesLifeTimeParameter>();
			// The time parameters are attached as they are. Their unit selection is
			// OperationTimeUnitParameter, which is attached earlier in this method.
			base.AttachParameter<OperationTimePowerUpParameter>();
			base.AttachParameter<OperationTimeResettableParameter>();
			base.AttachParameter<OperationTimeLifeTimeParameter>();

			// Histogram
			base.AttachParameter<HistogramTemperatureLifeTimeRangeStartParameter>();
			// Range start and end exist for the temperature and power-supply lifetime histograms.
			// None is attached here for the distance histogram.
			base.AttachParameter<HistogramTemperatureLifeTimeRangeEndParameter>();
			base.AttachParameter<HistogramPowerSupplyLifeTimeRangeStartParameter>();
			base.AttachParameter<HistogramPowerSupplyLifeTimeRangeEndParameter>();
		}

		/// <summary>
		/// Registers the three histogram parameter sets through the aliases declared at the top of
		/// the file.
		/// </summary>
		protected override void AttachHistogramParameterSets()
		{
			// The alias DeviceStateParameterSet resolves to
			// DeviceTemperatureLifetimeHistogramParameterSet, so this line registers the
			// temperature lifetime histogram.
			base.AttachHistogramParameterSet<DeviceStateParameterSet>();
			base.AttachHistogramParameterSet<PowerSupplyVoltageParameterSet>();
			// The distance histogram set pairs with DistanceHistogramResetCommand in
			// AttachCommands. It has no range parameters in AttachParameters, unlike the other two
			// sets.
			base.AttachHistogramParameterSet<DistanceResettableHistogramParameterSet>();
		}

		#endregion
	}
}
