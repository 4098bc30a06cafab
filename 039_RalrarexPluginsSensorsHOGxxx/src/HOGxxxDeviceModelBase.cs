/*
 * Builds the shared device model for the HOGxxx sensors: one abstract class whose three overrides
 * register the signals, the parameters and the services. Parameters are wired together by type:
 * calculated parameters name source parameters, and are in turn named as limiter, factor, unit or
 * offset providers for the values users edit. A change to a source can therefore bound or rescale
 * another field. AttachServices calls the base version first and then adds one more service.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;
using System;

namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    public abstract class HOGxxxDeviceModelBase : DeviceModelBase
    {
        /// <summary>
        /// Degrees per raw position count, 360 / 2^22, about 0.0000858 degrees; for example a raw
        /// 1048576 (2^20) gives 90 degrees.
        /// </summary>
        public readonly double _positionFactor = 1.0 / Math.Pow(2, 22) * 360.0; //2^22 = 4194304
        /// <summary>
        /// Speed bounds for charts, -100 to 100 rpm, kept as public constants next to the model.
        /// </summary>
        public const float MinSpeedForChartUnitRpm = -100f;
        public const float MaxSpeedForChartUnitRpm = 100f;
        /// <summary>
        /// Reused as the position signal id below, so other code and the signal share one string.
        /// </summary>
        public const string PositionSignalName = "SDL_DID_PDI1_POSITION";
        public const string SwitchCountName = "SDL_DID_NO_OF_SWITCHES";
        protected HOGxxxDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            // The factor applied to the position value comes from DirectionParameter, so changing
            // that parameter changes how the raw position is scaled.
            AttachSignal<PositionValueSignal>()
                .WithId(PositionSignalName)
                .WithTitle("Position value")
                .WithUnit(Unit.Degree)
                .WithFactorProvidingParameter<DirectionParameter>();
            // Speed gets no factor provider here, so it is shown as read, in rpm and decimal
            // format.
            AttachSignal<SpeedValueSignal>()
                .WithId("SDL_DID_PDI2_RPM")
                .WithTitle("Speed value")
                .WithNumberFormat(NumberFormat.Decimal)
                .WithUnit(Unit.RoundsPerMin);

            // The three SSC state signals set only an id; no title or unit is given here.
            AttachSignal<Ssc1StateSignal>().WithId("SDL_DID_PDI3_SSC_STATE1");
            AttachSignal<Ssc2StateSignal>().WithId("SDL_DID_PDI3_SSC_STATE2");
            AttachSignal<Ssc3StateSignal>().WithId("SDL_DID_PDI3_SSC_STATE3");


        }

        protected override void AttachParameters()
        {
            AttachParameter<ProductNameParameter>();
            AttachParameter<ProductIdParameter>();
            AttachParameter<SerialNumberParameter>();
            AttachParameter<SoftwareVersionParameter>();
            AttachParameter<ManufacturingDateParameter>();
            AttachParameter<ApplicationTagParameter>();
            AttachParameter<SwitchTypeParameter>();
            AttachParameter<PowerSupplyParameter>();
            AttachParameter<OutputLevelModeParameter>();
            AttachParameter<K0GatingParameter>();
            AttachParameter<HogResolutionParameter>();
            AttachParameter<MaxApplicationSpeedParameter>();
            // Unit, factor and offset all come from TemperatureUnitParameter, so a unit change
            // rescales both the value and its label. The limiter is computed from MaxTemperature
            // (see the calculated parameter below), which keeps the minimum tied to the current
            // maximum.
            AttachParameter<MinTemperatureParameter>().WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithFactorProvidingParameter<TemperatureUnitParameter>().WithOffsetProvidingParameter<TemperatureUnitParameter>()
                .WithLimiterProvidingParameter<CalculatedMinTemperatureLimitParameter>();
            // Mirror of the minimum: its limiter is computed from MinTemperature and the unit.
            AttachParameter<MaxTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithFactorProvidingParameter<TemperatureUnitParameter>()
                .WithOffsetProvidingParameter<TemperatureUnitParameter>()
                .WithLimiterProvidingParameter<CalculatedMaxTemperatureLimitParameter>();

            AttachParameter<HogSsc1StateParameter>();

            AttachParameter<MinimumOnTimeParameter>();
            AttachParameter<MinimumOffTimeParameter>();

            AttachParameter<HogSsc2StateParameter>();

            AttachParameter<HogSsc3StateParameter>();

            // Each speed channel is cross-wired: the upper limit's limiter is sourced from the
            // same channel's lower limit, and the lower limit's from its upper limit. Channels 2
            // and 3 repeat this pattern.
            AttachParameter<Speed1UpperLimitParameter>().WithLimiterProvidingParameter<CalculatedUpperLimitSpeed1Parameter>();
            AttachParameter<Speed1LowerLimitParameter>().WithLimiterProvidingParameter<CalculatedLowerLimitSpeed1Parameter>();
            AttachParameter<Speed1HysteresisMaxParameter>();
            AttachParameter<Speed1PolarityParameter>();
            AttachParameter<Speed1DelayParameter>();

            AttachParameter<Speed2UpperLimitParameter>().WithLimiterProvidingParameter<CalculatedUpperLimitSpeed2Parameter>();
            AttachParameter<Speed2LowerLimitParameter>().WithLimiterProvidingParameter<CalculatedLowerLimitSpeed2Parameter>();
            AttachParameter<Speed2HysteresisMaxParameter>();
            AttachParameter<Speed2PolarityParameter>();
            AttachParameter<Speed2DelayParameter>();

            AttachParameter<Speed3UpperLimitParameter>().WithLimiterProvidingParameter<CalculatedUpperLimitSpeed3Parameter>();
            AttachParameter<Speed3LowerLimitParameter>().WithLimiterProvidingParameter<CalculatedLowerLimitSpeed3Parameter>();
            AttachParameter<Speed3HysteresisMaxParameter>();
            AttachParameter<Speed3PolarityParameter>();
            AttachParameter<Speed3DelayParameter>();

            // These calculated limits are attached after the parameters that name them as
            // limiters, so a provider can be referenced by type before it is attached in this
            // method.
            AttachParameter<CalculatedUpperLimitSpeed1Parameter>()
                .WithSourceParameter<Speed1LowerLimitParameter>();
            AttachParameter<CalculatedUpperLimitSpeed2Parameter>()
                .WithSourceParameter<Speed2LowerLimitParameter>();
            AttachParameter<CalculatedUpperLimitSpeed3Parameter>()
                .WithSourceParameter<Speed3LowerLimitParameter>();

            AttachParameter<CalculatedLowerLimitSpeed1Parameter>()
                .WithSourceParameter<Speed1UpperLimitParameter>();
            AttachParameter<CalculatedLowerLimitSpeed2Parameter>()
                .WithSourceParameter<Speed2UpperLimitParameter>();
            AttachParameter<CalculatedLowerLimitSpeed3Parameter>()
                .WithSourceParameter<Speed3UpperLimitParameter>();

            // The unit is a second source, so the computed limit follows both the other
            // temperature bound and the selected unit.
            AttachParameter<CalculatedMaxTemperatureLimitParameter>()
                .WithSourceParameter<MinTemperatureParameter>()
                .WithSourceParameter<TemperatureUnitParameter>();
            AttachParameter<CalculatedMinTemperatureLimitParameter>()
                .WithSourceParameter<MaxTemperatureParameter>()
                .WithSourceParameter<TemperatureUnitParameter>();

            AttachParameter<DirectionHysteresisParameter>();
            AttachParameter<DirectionParameter>();
            AttachParameter<DirectionPolarityParameter>();
            AttachParameter<DirectionStartupParameter>();

            AttachParameter<StandstillDwellTimeParameter>();
            AttachParameter<StandstillPositionWindowParameter>();
            AttachParameter<StandStillPolarityParameter>();

            AttachParameter<HasMotorParameter>();
            AttachParameter<HasGearsParameter>();
            AttachParameter<HasWinchParameter>();

            AttachParameter<GearRatioNominatorParameter>();
            AttachParameter<GearRatioDenominatorParameter>();

            // The circumference is scaled by CalculatedWinchScaleParameterPosition, which is
            // recomputed from the winch flag and the two circumference unit parameters.
            AttachParameter<WinchCircumferenceParameter>()
                .WithFactorProvidingParameter<CalculatedWinchScaleParameterPosition>();
            AttachParameter<WinchCircumferenceUnitParameter>();
            AttachParameter<LinearWinchCircumferenceUnitParameter>();

            // The speed and position scales use the same six sources, so a change to gearing,
            // winch or units recomputes both.
            AttachParameter<CalculatedScaleParameterSpeed>()
                .WithSourceParameter<GearRatioDenominatorParameter>()
                .WithSourceParameter<HasGearsParameter>()
                .WithSourceParameter<WinchCircumferenceParameter>()
                .WithSourceParameter<HasWinchParameter>()
                .WithSourceParameter<SpeedUnitParameter>()
                .WithSourceParameter<PositionUnitParameter>();
            AttachParameter<CalculatedScaleParameterPosition>()
                .WithSourceParameter<GearRatioDenominatorParameter>()
                .WithSourceParameter<HasGearsParameter>()
                .WithSourceParameter<WinchCircumferenceParameter>()
                .WithSourceParameter<HasWinchParameter>()
                .WithSourceParameter<SpeedUnitParameter>()
                .WithSourceParameter<PositionUnitParameter>();
            AttachParameter<CalculatedWinchScaleParameterPosition>()
                .WithSourceParameter<HasWinchParameter>()
                .WithSourceParameter<WinchCircumferenceUnitParameter>()
                .WithSourceParameter<LinearWinchCircumferenceUnitParameter>();

            // The unit parameters are attached here, after they were already named as sources
            // above.
            AttachParameter<PositionUnitParameter>();
            AttachParameter<SpeedUnitParameter>();
            AttachParameter<TestModeParameter>();

            // The lifetime temperature extremes follow the same unit, factor and offset pattern as
            // the limits, but they have no limiter.
            AttachParameter<HogLifetimeMinTempParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithFactorProvidingParameter<TemperatureUnitParameter>()
                .WithOffsetProvidingParameter<TemperatureUnitParameter>();

            AttachParameter<HogLifetimeMaxTempParameter>()
                .WithUnitProvidingParameter<TemperatureUnitParameter>()
                .WithFactorProvidingParameter<TemperatureUnitParameter>()
                .WithOffsetProvidingParameter<TemperatureUnitParameter>();

            // A factor of 1/60 converts the raw value to hours, so a raw 120 reads as 2 h. The
            // value is refreshed every 10 000 ms from sub-index 0 of the named variable.
            AttachParameter<OperationTimeLifeTimeParameter>()
                .WithSubIndex(0)
                .WithFactor(1.0 / 60.0)
                .WithUpdateIntervalMs(10 * 1000)
                .WithUnit(Unit.Hour)
                .WithVariableId("SDL_DID_MON_LIFETIME_OPERATION_TIME");
            // No factor or unit is set, so the revolution count is shown as the raw count.
            AttachParameter<RevolutionsCountTimeLifeTimeParameter>()
                .WithSubIndex(0)
                .WithVariableId("SDL_DID_MON_REVOLUTION_COUNT");

            AttachParameter<CurrentTemperatureParameter>();
            AttachParameter<OutputStatusParameter>();
            AttachParameter<SensorStatusParameter>();
            AttachParameter<TemperatureUnitParameter>();

            AttachParameter<OutputStatusEventParameter>();
            AttachParameter<SensorStatusEventParameter>();
            AttachParameter<TemperatureEventParameter>();
            AttachParameter<OperationEventParameter>();
            AttachParameter<EventPolarityParameter>();
            AttachParameter<LifetimeTresholdParameter>();
            AttachParameter<RevolutionTresholdParameter>();

            AttachParameter<SwitchCountParameter>();

            AttachParameter<ApplicationDirectionParameter>();
        }

        /// <summary>
        /// Calling the base version first keeps the base class's services registered before the
        /// device routine service is added.
        /// </summary>
        protected override void AttachServices()
        {
            base.AttachServices();

            // Fully qualified because the service comes from the common SDL namespace, which is
            // not imported here.
            AttachService<Common.Sdl.SensorPlugin.DeviceLayer.DeviceModel.Services.DeviceRoutineService>();
        }
    }
}
