/*
 * Holds the setup shared by the O200 variants shown. It attaches the measurement and state
 * signals, the factory-reset and SSC counter-reset commands, the SSC1, SSC4, MDC, digital output,
 * LED and temperature parameters, and an IODD validator. Subclasses extend it by overriding
 * CreateModelAdditions and, where needed, AttachCommands or AttachParameters while calling back
 * into these methods. The measurement signal reads one process-data item for two sources. The
 * source is chosen through MdcSourceParameter, which AttachParameters registers with device values
 * 3 for distance and 6 for intensity.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.O200
{
    /// <summary>
    /// Represents base for O200 device model
    /// </summary>
    public abstract class O200DeviceModelBase : DeviceModelBase
    {
        #region Initialized fields

        /// <summary>
        /// Process-data identifier given to both measurement signal descriptions. It is public, so
        /// code outside this class can refer to the same item.
        /// </summary>
        public const string MeasurementValueId = "PI_ProcessDataIn_SubIndex1";

        /// <summary>
        /// Inclusive lower and upper limits, applied only to the SSC1 pulse duration, response
        /// delay and release delay parameters. The SSC4 timing parameters are attached without
        /// explicit limits.
        /// </summary>
        private const long SscTimeParameterMinRange = 0;
        private const long SscTimeParameterMaxRange = 65535;

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// The class is abstract, so only subclasses such as O200DeviceModel227 call this
        /// constructor; it forwards all four dependencies to DeviceModelBase unchanged.
        /// </summary>
        protected O200DeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the alternative set point 1 text.
        /// </summary>
        /// <value>
        /// The alternative set point 1 text.
        /// </value>
        public virtual string AlternativeSetPoint1Text => null;

        #endregion

        #region Overridden methods

        /// <inheritdoc />
        protected override void AttachSignals()
        {
            // The measurement signal picks one of two descriptions according to the current
            // IMdcSourceParameter. The entries differ only in the state they match and their
            // description text: Distance has value 3 and IntensityValue has value 6, as set in
            // AttachParameters. Both read MeasurementValueId with unit Percentage and integer
            // format.
            AttachSignal<MeasurementValueSignal>()
                .WithMultipleSources(
                    GetParameter<IMdcSourceParameter>(),
                    new List<NumericSignalDescription>
                    {
                        new NumericSignalDescription(MdcSourceParameter.States.Distance,
                            MdcSourceParameter.States.Distance.GetDescription(),
                            MeasurementValueId,
                            1,
                            Unit.Percentage,
                            NumberFormat.Integer,
                            null,
                            100,
                            0,
                            0,
                            0),
                        new NumericSignalDescription(MdcSourceParameter.States.IntensityValue,
                            MdcSourceParameter.States.IntensityValue.GetDescription(),
                            MeasurementValueId,
                            1,
                            Unit.Percentage,
                            NumberFormat.Integer,
                            null,
                            100,
                            0,
                            0,
                            0)
                    });

            // Attached with default configuration, as are the state, quality and find-me signals
            // below.
            AttachSignal<ScaleSignal>();

            // State signals for the SSC1 and SSC4 parameter groups attached in AttachParameters,
            // followed by the alarm state.
            AttachSignal<Ssc1StateSignal>();
            AttachSignal<Ssc4StateSignal>();
            AttachSignal<AlarmStateSignal>();

            AttachSignal<QualityBitStateSignal>();
            AttachSignal<FindMePdoSignal>();
        }
        #endregion

        /// <inheritdoc />
        protected override void AttachCommands()
        {
            // This is the base command set. O200DeviceModel227 calls this method first and then
            // adds its teach command; the other variants shown keep the set unchanged.
            AttachCommand<FactoryResetCommand>();

            // Each counter reset names the switch-count parameter of its own channel as its
            // dependent, and AttachParameters attaches that parameter. Keep the two in step when
            // adding or removing a channel.
            AttachCommand<Ssc1CounterResetCommand>()
                .WithDependentParameter<Ssc1SwitchCountParameter>();
            AttachCommand<Ssc4CounterResetCommand>()
                .WithDependentParameter<Ssc4SwitchCountParameter>();
        }
        
        /// <inheritdoc />
        protected override void AttachParameters()
        {
            // SCC1
            AttachParameter<Ssc1SwitchCountParameter>();
            AttachParameter<Ssc1PolarityParameter>();
            // Device values 0 and 1 are added one at a time and then sorted. SSC4 switch mode
            // below instead receives its complete list in a single call.
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithState(new DeviceState(0, Ssc1SwitchModeParameter.States.NormallyOpen))
                .WithState(new DeviceState(1, Ssc1SwitchModeParameter.States.NormallyClosed))
                .SortStates();
            // Be honest: the range is [0; 65535], not [0; 65535[
            AttachParameter<Ssc1PulseDurationParameter>()
                .WithMinLimit(SscTimeParameterMinRange)
                .WithMaxLimit(SscTimeParameterMaxRange);
            // Shares the same inclusive limits as the pulse duration through the two constants.
            AttachParameter<Ssc1ResponseDelayParameter>()
                .WithMinLimit(SscTimeParameterMinRange)
                .WithMaxLimit(SscTimeParameterMaxRange);
            AttachParameter<Ssc1ReleaseDelayParameter>()
                .WithMinLimit(SscTimeParameterMinRange)
                .WithMaxLimit(SscTimeParameterMaxRange);

            // SCC4
            AttachParameter<Ssc4SwitchCountParameter>();
            AttachParameter<Ssc4PolarityParameter>();
            // Only SSC4 gets set-point parameters here; SSC1 has none.
            AttachParameter<Ssc4SetPoint1Parameter>();
            AttachParameter<Ssc4SetPoint2Parameter>();
            AttachParameter<Ssc4PulseDurationParameter>();
            AttachParameter<Ssc4ResponseDelayParameter>();
            AttachParameter<Ssc4ReleaseDelayParameter>();
            AttachParameter<Ssc4AutoResetModeParameter>();
            // Adds Distance with device value 3, the same value MdcSourceParameter uses for
            // Distance further down.
            AttachParameter<Ssc4SourceSelectionParameter>()
                .WithState(new DeviceState(3, Ssc4SourceSelectionParameter.States.Distance));
            // Given the full state list at once, including Window with value 2, which SSC1 switch
            // mode does not offer.
            AttachParameter<Ssc4SwitchModeParameter>()
                .WithOverwritingStates(
                    new List<DeviceState>
                    {
                        new DeviceState(0, Ssc4SwitchModeParameter.States.NormallyOpen),
                        new DeviceState(1, Ssc4SwitchModeParameter.States.NormallyClosed),
                        new DeviceState(2, Ssc4SwitchModeParameter.States.Window)
                    });

            // The four MDC range, unit and scale parameters are attached before
            // MdcSourceParameter, which names each of them as a dependent parameter.
            AttachParameter<MdcMinRangeParameter>();
            AttachParameter<MdcMaxRangeParameter>();
            AttachParameter<MdcUnitCodeParameter>();
            AttachParameter<MdcScaleExponentParameter>();
            // Offers only Distance (3) and IntensityValue (6) as sources, with 3 as the default.
            // These states key the two descriptions of the measurement signal in AttachSignals.
            AttachParameter<MdcSourceParameter>()
                .WithState(new DeviceState(3, MdcSourceParameter.States.Distance))
                .WithState(new DeviceState(6, MdcSourceParameter.States.IntensityValue))
                .WithDefaultState(3)
                .WithDependentParameter<MdcMinRangeParameter>()
                .WithDependentParameter<MdcMaxRangeParameter>()
                .WithDependentParameter<MdcUnitCodeParameter>()
                .WithDependentParameter<MdcScaleExponentParameter>()
                .SortStates();

            AttachParameter<DigitalOutput1CircuitParameter>();
            // The source choices use device values 0, 100 and 400 for switching point, on delay
            // and off delay.
            AttachParameter<DigitalOutput1SourceParameter>()
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0, DigitalOutput1SourceParameter.States.SwitchingPoint),
                    new DeviceState(100, DigitalOutput1SourceParameter.States.OnDelay),
                    new DeviceState(400, DigitalOutput1SourceParameter.States.OffDelay)
                });

            AttachParameter<GreenLedModeParameter>();
            AttachParameter<YellowLedModeParameter>();

            AttachParameter<TemperatureUnitParameter>()
                .WithDefaultState(1001);

            AttachParameter<DeviceStateParameter>();
            // Device temperature is shown with one decimal place; the unit parameter above
            // defaults to state 1001.
            AttachParameter<DeviceTemperatureParameter>()
                .WithNumberFormat(NumberFormat.OneDecimal);
        }

        /// <inheritdoc />
        protected override void AttachValidators()
        {
            // This is the only validator attached. No variant shown overrides this method, so
            // every O200 model shown uses it with the arguments 1, 0, 0.
            AttachValidator(new IoddValidator(1, 0, 0));
        }
    }
}
