/*
 * Declares, for every OF10 model, which signals, commands, parameters and validators the shared
 * device-model base should register. Each Attach override is a list of registrations, and fluent
 * builder calls configure an entry with variable id, sub-index, update interval, value-to-state
 * tables and the parameter that supplies unit, factor or number format. DisplayModeParameter is
 * the shared source of display conversion for the measurement signal, the set point and the
 * quality threshold. Several parameters read the same device variable: three teach entries share
 * V_TI_Result and four MDC entries share V_SSP_MDC_Descriptor.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OF10.Parameter;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.OF10
{
    /// <summary>
    /// Provides the base device model for all OF10 device models
    /// </summary>
    public abstract class OF10DeviceModelBase : DeviceModelBase
    {
        /// <summary>
        /// Three decimal places for distance values, exposed as a constant so callers outside the
        /// model can format them the same way.
        /// </summary>
        public const NumberFormat DistanceNumberFormat = NumberFormat.ThreeDecimal;

        // Variable Ids and SubIndex Ids
        public const string MeasurementValueId = "PI_ProcessDataIn_SubIndex1";

        /// <summary>
        /// Chart axis range for position, symmetric around zero from -100 to +100.
        /// </summary>
        public const float MinPositionForChart = -100.0F;
        public const float MaxPositionForChart = +100.0F;

        /// <summary>
        /// Sensor-less overload; internal, so only code in this assembly, such as
        /// OF10DeviceModel101017, can use it.
        /// </summary>
        internal OF10DeviceModelBase(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Protected, so only derived models can bind a sensor through it.
        /// </summary>
        protected OF10DeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Only AttachCommands also invokes its base implementation; the signal list here is
        /// exactly these six registrations.
        /// </summary>
        protected override void AttachSignals()
        {
            // The unit comes from the fully qualified OF10 Parameter.DisplayModeParameter, while
            // the factor comes from the name as resolved by the usings.
            AttachSignal<MeasurementValueSignal>()
                .WithUnitProvidingParameter<Parameter.DisplayModeParameter>()
                .WithFactorProvidingParameter<DisplayModeParameter>();

            AttachSignal<DistanceValueSignal>();
            AttachSignal<ScaleSignal>();
            AttachSignal<QualityBitStateSignal>();
            AttachSignal<Ssc1StateSignal>();
            AttachSignal<FindMePdoSignal>();
        }

        /// <summary>
        /// The OF10-specific commands are registered first, then the base override adds its own.
        /// </summary>
        protected override void AttachCommands()
        {
            AttachCommand<ApplicationResetCommand>();
            AttachCommand<FactoryResetCommand>();
            AttachCommand<BackToBoxResetCommand>();

            // Three teach styles follow: one-point static, two-point static (Tp1, Tp2, then apply
            // or cancel), and dynamic start/stop.
            AttachCommand<StaticTeachSetPoint1Command>();

            AttachCommand<TeachSp1Tp1Command>();
            AttachCommand<TeachSp1Tp2Command>();
            AttachCommand<ApplyTeachCommand>();
            AttachCommand<CancelTeachCommand>();

            AttachCommand<DynamicTeachSp1StartCommand>();
            AttachCommand<DynamicTeachSp1StopCommand>();

            AttachCommand<Ssc1CounterResetCommand>();

            base.AttachCommands();
        }

        /// <summary>
        /// The parameter list does not call the base override, so it is exactly the set attached
        /// below.
        /// </summary>
        protected override void AttachParameters()
        {
            // device summary
            AttachParameter<DeviceStateParameter>();
            AttachParameter<DetailedDeviceStateParameter>();

            // Sub-index 0 addresses the whole V_SSC1_SP variable; the display mode supplies number
            // format, factor and unit so the set point matches the measurement display.
            AttachParameter<Ssc1SetPoint1Parameter>()
                .WithSubIndex(0)
                .WithVariableId("V_SSC1_SP")
                .WithNumberFormatProvidingParameter<DisplayModeParameter>()
                .WithFactorProvidingParameter<DisplayModeParameter>()
                .WithUnitProvidingParameter<DisplayModeParameter>();

            AttachParameter<OF10.Parameter.FloatSetPointParameter>();

            // Polled every 1000 ms; raw 0 and 1 map to the two polarity states.
            AttachParameter<Ssc1PolarityParameter>()
                .WithSubIndex(0)
                .WithUpdateIntervalMs(1000)
                .WithVariableId("V_SSC1_Logic")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, PolarityParameterBase.States.Polarity0),
                    new DeviceState(1, PolarityParameterBase.States.Polarity1)
                });

            AttachParameter<AutoSetParameter>();

            AttachParameter<TimerFunctionParameter>();
            AttachParameter<Timer1Parameter>();
            AttachParameter<Timer2Parameter>();

            AttachParameter<ResponseTimeParameter>();
            AttachParameter<LedPowerParameter>();

            AttachParameter<HysteresisParameter>();
            AttachParameter<CrossTalkParameter>();

            AttachParameter<Of10TeachModeParameter>();

            // Raw 0, 1, 4, 5 and 7 are mapped; values 2, 3 and 6 have no entry in this table.
            AttachParameter<TeachStateParameter>()
                .WithVariableId("V_TI_Result")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, TeachStateParameter.States.Ok),
                    new DeviceState(1, TeachStateParameter.States.SetPoint1InProcess),
                    new DeviceState(4, TeachStateParameter.States.More),
                    new DeviceState(5, TeachStateParameter.States.Error),
                    new DeviceState(7, TeachStateParameter.States.NotSet)
                });

            // Both teach flags read V_TI_Result, the same variable as the teach state, so one
            // device value yields the state and the two point flags.
            AttachParameter<TeachFlagSp1Tp1Parameter>()
                .WithVariableId("V_TI_Result");

            AttachParameter<TeachFlagSp1Tp2Parameter>()
                .WithVariableId("V_TI_Result");

            // Switch counter for SSC1, read as the whole V_Detect_OutputCounter at sub-index 0;
            // Ssc1CounterResetCommand is the command registered for it.
            AttachParameter<Ssc1SwitchCountParameter>()
                .WithVariableId("V_Detect_OutputCounter")
                .WithSubIndex(0);

            AttachParameter<QualityValueLongParameter>();

            // Configured like the SSC1 set point, so the threshold is shown in the same unit,
            // scale and format as the measurement.
            AttachParameter<QualityBitThresholdLongParameter>()
                .WithNumberFormatProvidingParameter<DisplayModeParameter>()
                .WithFactorProvidingParameter<DisplayModeParameter>()
                .WithUnitProvidingParameter<DisplayModeParameter>();

            // Raw 0, 2 and 3 map to measured, peak and valley; raw 1 has no entry.
            AttachParameter<MdcSourceParameter>()
                .WithSubIndex(0)
                .WithVariableId("V_SV_Selector")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, MdcSourceParameter.States.Measured),
                    new DeviceState(2, MdcSourceParameter.States.Peak),
                    new DeviceState(3, MdcSourceParameter.States.Valley),
                });

            // Min range, max range, unit code and scale exponent are four views of the single
            // V_SSP_MDC_Descriptor variable.
            AttachParameter<MdcMinRangeParameter>()
                .WithVariableId("V_SSP_MDC_Descriptor");

            AttachParameter<MdcMaxRangeParameter>()
               .WithVariableId("V_SSP_MDC_Descriptor");

            AttachParameter<MdcUnitCodeParameter>()
              .WithVariableId("V_SSP_MDC_Descriptor");

            AttachParameter<MdcScaleExponentParameter>()
              .WithVariableId("V_SSP_MDC_Descriptor");

            AttachParameter<AutoSetModeParameter>();

            AttachParameter<Q2Parameter>();

            // Registered itself here as well as being named as the provider of unit, factor and
            // format in the builders above.
            AttachParameter<DisplayModeParameter>();

            AttachParameter<ButtonInterfaceSettingParameter>();

            AttachParameter<DisplayParameter>();

            AttachParameter<LockModeParameter>();
        }

        /// <summary>
        /// Left empty, so OF10 models register no histogram parameter sets.
        /// </summary>
        protected override void AttachHistogramParameterSets()
        {

        }

        protected override void AttachValidators()
        {
            // The only validator for OF10 models, constructed with 1, 0, 0; derived models inherit
            // it unless they override this method.
            AttachValidator(new IoddValidator(1, 0, 0));
        }
    }
}
