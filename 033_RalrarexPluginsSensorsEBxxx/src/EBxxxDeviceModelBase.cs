/*
 * Defines the shared device model for this sensor family. It registers signals, commands,
 * parameters and an IODD validator through the base class's attach hooks. It also keeps the
 * displayed unit of every speed-dependent parameter in step with the speed unit parameter.
 * Initialize subscribes to the speed unit parameter's ValueChanged event after the base setup has
 * run, and Dispose removes that subscription before the base teardown. SpeedUnitChanged then
 * copies the current unit onto the dependent parameters.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using SpeedUnitParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.SpeedUnitParameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    /// <summary>
    /// Abstract, so concrete sensor models derive from it and inherit this whole signal, command
    /// and parameter layout; only the constructor pass-through and the overridden hooks live here.
    /// </summary>
    public abstract class EBxxxDeviceModelBase : DeviceModelBase
    {
        #region constant fields
        /// <summary>
        /// Chart axis bounds come in symmetric min/max pairs around zero, for example -6000 to 6000
        /// in rpm and -200000 to 200000 in steps; none of them is read inside this class.
        /// </summary>
        public const float MinSpeedForChartUnitRpm = -6000;

        public const float MaxSpeedForChartUnitRpm = 6000;

        public const float MinSpeedForChartUnitSteps = -200000;

        public const float MaxSpeedForChartUnitSteps = 200000;

        public const float MinPositionForChart = -1000;

        public const float MaxPositionForChart = 1000;

        /// <summary>
        /// Upper limit for both SSC 1 hysteresis widths, so a width can be set anywhere from 0 to
        /// 100 in the current speed unit.
        /// </summary>
        public const int MaxHysteresisWidth = 100;
        #endregion constant fields

        #region constructors and destructors
        protected EBxxxDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
        #endregion constructors and destructors

        #region methods
        /// <summary>
        /// GetParameter&lt;SpeedUnitParameter&gt;() must already resolve when base.Initialize
        /// returns, because the subscription happens right after it.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            GetParameter<SpeedUnitParameter>().ValueChanged += SpeedUnitChanged;
        }

        /// <summary>
        /// Unsubscribing first means the handler is detached while the speed unit parameter still
        /// exists, before base.Dispose tears the model down.
        /// </summary>
        public override void Dispose()
        {
            GetParameter<SpeedUnitParameter>().ValueChanged -= SpeedUnitChanged;
            base.Dispose();
        }

        /// <summary>
        /// The speed and position signals are bound to process data sub-indices 1 and 2 through
        /// their ids. The three SSC state signals differ only in title, which names what each
        /// switching channel monitors.
        /// </summary>
        protected override void AttachSignals()
        {
            AttachSignal<AlarmStateSignal>();

            AttachSignal<SpeedValueSignal>().WithId("PI_ProcessData_SubIndex1").WithTitle("Speed value");
            AttachSignal<PositionValueSignal>().WithId("PI_ProcessData_SubIndex2").WithTitle("Position value");

            AttachSignal<Ssc1StateSignal>().WithTitle("SSC 1 state (speed monitor)");
            AttachSignal<Ssc2StateSignal>().WithTitle("SSC 2 state (direction monitor)");
            AttachSignal<Ssc3StateSignal>().WithTitle("SSC 3 state (standstill monitor)");
        }

        /// <summary>
        /// Registers the two device commands. The preset position command sits next to the
        /// PresetPositionParameter attached below.
        /// </summary>
        protected override void AttachCommands()
        {
            AttachCommand<FactoryResetCommand>();
            AttachCommand<PresetPositionCommand>();
        }

        protected override void AttachParameters()
        {
            // This parameter is the unit source for the SSC 1 set points, both SSC 1 widths and
            // the SSC 3 width. The default state 1997 is passed as given.
            AttachParameter<SpeedUnitParameter>().WithTitle("Speed").WithDefaultState(1997);

            AttachParameter<Ssc1SetPoint1Parameter>().WithTitle("Speed max.").WithUnitProvidingParameter<SpeedUnitParameter>().WithNumberFormat(NumberFormat.Long);
            AttachParameter<Ssc1SetPoint2Parameter>().WithTitle("Speed min.").WithUnitProvidingParameter<SpeedUnitParameter>().WithNumberFormat(NumberFormat.Long);

            // Overwriting states map raw device values to named states, here 0 to System1 and 1 to
            // System2; SSC 2 and SSC 3 repeat the same mapping.
            AttachParameter<Ssc1PolarityParameter>().WithOverwritingStates(
                new DeviceState(0, PolarityParameterBase.States.System1),
                new DeviceState(1, PolarityParameterBase.States.System2));
            // Only SSC 1 offers the Window mode, value 2. SSC 2 and SSC 3 expose just
            // set-and-reset (0) and hysteresis (1).
            AttachParameter<Ssc1SwitchModeParameter>().WithTitle("Switch mode").WithOverwritingStates(
                new DeviceState(0, SscSwitchModeParameterBase.States.SetAndReset),
                new DeviceState(1, SscSwitchModeParameterBase.States.Hysteresis),
                new DeviceState(2, SscSwitchModeParameterBase.States.Window));

            AttachParameter<Ssc1HysteresisSp1WidthParameter>().WithTitle("Speed max. width").WithUnitProvidingParameter<SpeedUnitParameter>().WithMinLimit(0).WithMaxLimit(MaxHysteresisWidth);
            AttachParameter<Ssc1HysteresisSp2WidthParameter>().WithTitle("Speed min. width").WithUnitProvidingParameter<SpeedUnitParameter>().WithMinLimit(0).WithMaxLimit(MaxHysteresisWidth);

            AttachParameter<Ssc2CountingDirectionParameter>();
            AttachParameter<Ssc2PolarityParameter>().WithOverwritingStates(
                new DeviceState(0, PolarityParameterBase.States.System1),
                new DeviceState(1, PolarityParameterBase.States.System2));
            AttachParameter<Ssc2SwitchModeParameter>().WithTitle("Switch mode").WithOverwritingStates(
                new DeviceState(0, SscSwitchModeParameterBase.States.SetAndReset),
                new DeviceState(1, SscSwitchModeParameterBase.States.Hysteresis));
            // Unlike the other widths, this one has a fixed degree unit instead of a
            // unit-providing parameter, so SpeedUnitChanged leaves it alone. It is also pinned
            // explicitly to sub-index 11.
            AttachParameter<Ssc2HysteresisWidthParameter>().WithSubIndex(11).WithTitle("Direction width").WithUnit(Unit.Degree).WithMinLimit(0).WithMaxLimit(int.MaxValue);
            
            AttachParameter<Ssc3PolarityParameter>().WithOverwritingStates(
                new DeviceState(0, PolarityParameterBase.States.System1),
                new DeviceState(1, PolarityParameterBase.States.System2));
            AttachParameter<Ssc3SwitchModeParameter>().WithTitle("Switch mode").WithOverwritingStates(
                new DeviceState(0, SscSwitchModeParameterBase.States.SetAndReset),
                new DeviceState(1, SscSwitchModeParameterBase.States.Hysteresis));
            // Uses the speed unit but allows up to int.MaxValue, unlike the SSC 1 widths, which
            // are capped at MaxHysteresisWidth.
            AttachParameter<Ssc3HysteresisWidthParameter>().WithTitle("Standstill width").WithUnitProvidingParameter<SpeedUnitParameter>().WithMinLimit(0).WithMaxLimit(int.MaxValue);

            AttachParameter<InterpolatorDirectionParameter>().WithTitle("Direction");
            // Limited to the unsigned 32-bit range, 0 to 4294967295.
            AttachParameter<InterpolatorStepsPerRevolutionParameter>().WithTitle("Steps per revolution").WithMinLimit(0).WithMaxLimit(uint.MaxValue);
            
            AttachParameter<MinTemperatureSettingsParameter>().WithTitle("Min. temperature");
            AttachParameter<MaxTemperatureSettingsParameter>().WithTitle("Max. temperature");
            
            // Linked to the device variable by id and sub-index, and shown with three decimals.
            AttachParameter<DeviceTemperatureParameter>().WithVariableId("V_DeviceTemp").WithSubIndex(1).WithNumberFormat(NumberFormat.ThreeDecimal);
            AttachParameter<MinimumDeviceTemperatureParameter>();
            AttachParameter<MaximumDeviceTemperatureParameter>();

            AttachParameter<DeviceStateParameter>();

            // Reads sub-index 3 of its variable and displays the result in hours.
            AttachParameter<OperationTimeLifeTimeParameter>().WithVariableId("V_OperationTimeH").WithSubIndex(3).WithTitle("Operation time").WithUnit(Unit.Hour);
            // The limits span the whole long range, so in practice any 64-bit count passes the
            // range check.
            AttachParameter<RevolutionsCountTimeLifeTimeParameter>().WithMinLimit(long.MinValue).WithMaxLimit(long.MaxValue);

            AttachParameter<PresetPositionParameter>().WithTitle("Preset position value").WithUnit(Unit.Degree).WithMinLimit(0).WithMaxLimit(int.MaxValue);

            // Limited to 0 through 65535, the range of ushort.
            AttachParameter<PolesPerRevolutionParameter>().WithTitle("Poles per revolution").WithMinLimit(0).WithMaxLimit(ushort.MaxValue);
        }

        protected override void AttachValidators()
        {
            // The constructor arguments are passed through unchanged; their meaning is defined by
            // IoddValidator.
            AttachValidator(new IoddValidator(1, 0, 0));
        }

        /// <summary>
        /// Ignores sender and the event arguments and reads the unit straight from the parameter,
        /// so the result is the same however often it fires. Its list must match the parameters
        /// attached with WithUnitProvidingParameter&lt;SpeedUnitParameter&gt;(). Any new
        /// speed-dependent parameter needs a line here, or it keeps showing the old unit after a
        /// change.
        /// </summary>
        private void SpeedUnitChanged(object sender, ValueChangedEventArgs<object> e)
        {
            var speedUnitParameter = GetParameter<SpeedUnitParameter>();

            GetParameter<Ssc1SetPoint1Parameter>().Unit = speedUnitParameter.Unit;
            GetParameter<Ssc1SetPoint2Parameter>().Unit = speedUnitParameter.Unit;
            GetParameter<Ssc1HysteresisSp1WidthParameter>().Unit = speedUnitParameter.Unit;
            GetParameter<Ssc1HysteresisSp2WidthParameter>().Unit = speedUnitParameter.Unit;
            GetParameter<Ssc3HysteresisWidthParameter>().Unit = speedUnitParameter.Unit;
        }
        #endregion methods
    }
}
