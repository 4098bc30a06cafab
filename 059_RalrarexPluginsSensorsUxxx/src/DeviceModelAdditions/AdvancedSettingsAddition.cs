/*
 * Registers the signals, parameters and commands for this sensor on the device model held by the
 * base class. Each Define method attaches its own group through fluent calls that set
 * raw-to-display factors, units, limits and raw-value-to-state maps. DefineParameters needs the
 * model to be a UxxxDeviceModelBase, because several limits come from its distance range. The
 * apply and cancel teach commands are linked to the second set point parameter of both switching
 * channels.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints.Ssc1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints.Ssc2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class AdvancedSettingsAddition : DeviceModelAdditionBase
    {
        public override void DefineSignals()
        {
            DeviceModel.AttachSignal<QualityBitStateSignal>();
            DeviceModel.AttachSignal<TriggerPdoSignal>();
        }

        public override void DefineParameters()
        {
            // The cast with ?? throw fails early if the model is null or another type, before any
            // parameter is attached.
            var deviceModel = DeviceModel as UxxxDeviceModelBase ?? throw new NullReferenceException(nameof(DeviceModel));

            // Raw value 1 maps to both flag states combined, so one device value stands for
            // distance special parameters together with velocity and acceleration.
            DeviceModel.AttachParameter<MdcSourceParameter>()
                .WithState(new DeviceState(1,
                    MdcSourceParameter.States.DistanceSpecialParameters
                    | MdcSourceParameter.States.VelocityAcceleration))
                .SortStates();

            // Raw values 0, 1 and 2 map to window, none and inverted hysteresis; the Ssc2
            // parameter below uses the same mapping.
            DeviceModel.AttachParameter<Ssc1SwitchModeParameter>()
                .WithState(new DeviceState(0,
                    SscSwitchModeParameterBase.States.WindowSolid))
                .WithState(new DeviceState(1,
                    SscSwitchModeParameterBase.States.None))
                .WithState(new DeviceState(2,
                    SscSwitchModeParameterBase.States.HysteresisInverted));

            DeviceModel.AttachParameter<Ssc2SwitchModeParameter>()
                .WithState(new DeviceState(0,
                    SscSwitchModeParameterBase.States.WindowSolid))
                .WithState(new DeviceState(1,
                    SscSwitchModeParameterBase.States.None))
                .WithState(new DeviceState(2,
                    SscSwitchModeParameterBase.States.HysteresisInverted));

            // Limits are the model's distance range scaled by the 0.001 factor and cut to whole
            // numbers by the long cast. For example, a maximum range of 2500 gives 2.5, cut to 2,
            // and the +1 makes it 3, so the limit stays at or above the range end.
            DeviceModel.AttachParameter<Ssc1SetPoint2Parameter>()
                .WithFactor(0.001)
                .WithUnit(Unit.None)
                .WithMinLimit((long)(deviceModel.DistanceMinRangeValue * 0.001))
                .WithMaxLimit((long)(deviceModel.DistanceMaxRangeValue * 0.001) + 1);

            DeviceModel.AttachParameter<Ssc2SetPoint2Parameter>()
                .WithFactor(0.001)
                .WithUnit(Unit.None)
                .WithMinLimit((long)(deviceModel.DistanceMinRangeValue * 0.001))
                .WithMaxLimit((long)(deviceModel.DistanceMaxRangeValue * 0.001) + 1);

            // With factor 0.1, the raw maximum of 6553 shows as 655.3 percent.
            DeviceModel.AttachParameter<QualityBitThresholdParameter>()
                .WithMinLimit(0)
                .WithMaxLimit(6553)
                .WithUnit(Unit.Percentage)
                .WithFactor(0.1);

            // The value is updated every 1000 ms and shown in the Real16 format, with a factor of
            // 0.1 in percent.
            DeviceModel.AttachParameter<QualityValueParameter>()
                .WithUpdateIntervalMs(1000)
                .WithUnit(Unit.Percentage)
                .WithFactor(0.1)
                .WithNumberFormat(NumberFormat.Real16);

            // Uses the same range-derived limits as the set points, so the distance and the set
            // points share one bound.
            DeviceModel.AttachParameter<DistanceParameter>()
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.Real16)
                .WithMinLimit((long)(deviceModel.DistanceMinRangeValue * 0.001))
                .WithMaxLimit((long)(deviceModel.DistanceMaxRangeValue * 0.001) + 1);

            DeviceModel.AttachParameter<SonicConeParameter>();
        }

        public override void DefineCommands()
        {
            DeviceModel.AttachCommand<StaticTeachSetPoint2Command>();

            // Apply and cancel both list the set point 2 parameters of both channels as
            // dependents.
            DeviceModel.AttachCommand<ApplyTeachCommand>()
                .WithDependentParameter<Ssc1SetPoint2Parameter>()
                .WithDependentParameter<Ssc2SetPoint2Parameter>();

            DeviceModel.AttachCommand<CancelTeachCommand>()
                .WithDependentParameter<Ssc1SetPoint2Parameter>()
                .WithDependentParameter<Ssc2SetPoint2Parameter>();
        }
    }
}
