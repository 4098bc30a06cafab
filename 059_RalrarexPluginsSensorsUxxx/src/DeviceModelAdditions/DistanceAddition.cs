/*
 * Declares a distance measurement for the device model, with optional minimum and maximum limits
 * that bound the distance setpoints and the distance parameter. The constructor only stores the
 * bounds, and the Attach methods read them later, so the limits are fixed once the object is
 * built. The measurement signal is tied to the source parameter's Distance state, and that same
 * parameter is offered state 1 as Distance. A cut function turns out-of-range readings into NaN,
 * but only while the distance source is active. Teach commands are wired to both switching
 * channels' second setpoints.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

public class DistanceAddition : DeviceModelAdditionBase, IDistanceAddition
{
    /// <summary>
    /// Shared factor for every distance setpoint, the distance parameter and the signal
    /// description, so all of them scale raw values the same way.
    /// </summary>
    public readonly double DistanceScalingFactor = 0.001;

    public readonly Unit DistanceUnit = Unit.Millimeter;

    /// <summary>
    /// When null, no upper limit is placed on setpoints or the distance parameter, and the cut
    /// function then rejects only negative values.
    /// </summary>
    public readonly double? DistanceMaxRange;

    public readonly double? DistanceMinRange;

    public DistanceAddition(double? distanceMinRange = null, double? distanceMaxRange = null)
    {
        DistanceMinRange = distanceMinRange;
        DistanceMaxRange = distanceMaxRange;
    }

    public override void AttachSignals()
    {
        // The cut function runs on the scaled value, and the single description is selected when
        // the source parameter reports Distance, with a display range of 0 to 100.
        AttachSignal<MeasurementValueSignal>()
            .WithNaNThresholdForScaledValue(CutMeasurementValueSignalFunc)
            .WithMultipleSources(
                GetParameter<IMdcSourceParameter>(),
                new List<NumericSignalDescription>
                {
                    new(MdcSourceParameter.States.Distance, TitleSource.Descriptor, UxxxDeviceModelBase.IdForPdiMeasurementSignal, DistanceScalingFactor, DistanceUnit, NumberFormat.ThreeDecimal, maxValue: 100,
                        minValue: 0)
                });

        AttachSignal<TriggerPdoSignal>();
    }

    public override void AttachParameters()
    {
        // Builders are kept in locals so that the optional range limits below can be added after
        // attachment.
        var distanceSsc1SetPoint1= AttachParameter<Ssc1SetPoint1Parameter>()
            .WithFactor(DistanceScalingFactor)
            .WithUnit(DistanceUnit);
        var distanceSsc1SetPoint2 = AttachParameter<Ssc1SetPoint2Parameter>()
            .WithFactor(DistanceScalingFactor)
            .WithUnit(DistanceUnit);
        var distanceSsc2SetPoint2 = AttachParameter<Ssc2SetPoint2Parameter>()
            .WithFactor(DistanceScalingFactor)
            .WithUnit(DistanceUnit);

        // Only the second setpoints get their limits here; the first setpoints and the distance
        // parameter are limited in the block at the end, once all three are attached.
        if (DistanceMinRange != null)
        {
            distanceSsc1SetPoint2.WithMinLimit(DistanceMinRange.Value);
            distanceSsc2SetPoint2.WithMinLimit(DistanceMinRange.Value);
        }

        if (DistanceMaxRange != null)
        {
            distanceSsc1SetPoint2.WithMaxLimit(DistanceMaxRange.Value);
            distanceSsc2SetPoint2.WithMaxLimit(DistanceMaxRange.Value);
        }

        // Raw values 0, 1 and 2 map to set-in-range, set-point and window modes, and both channels
        // get the same mapping.
        AttachParameter<Ssc1SwitchModeParameter>()
            .WithState(new DeviceState(0L, SscSwitchModeParameterBase.States.SetInRange))
            .WithState(new DeviceState(1L, SscSwitchModeParameterBase.States.SetPoint))
            .WithState(new DeviceState(2L, SscSwitchModeParameterBase.States.WindowInOut));

        AttachParameter<Ssc2SwitchModeParameter>()
            .WithState(new DeviceState(0L, SscSwitchModeParameterBase.States.SetInRange))
            .WithState(new DeviceState(1L, SscSwitchModeParameterBase.States.SetPoint))
            .WithState(new DeviceState(2L, SscSwitchModeParameterBase.States.WindowInOut));

        var distanceSsc2SetPoint1 = AttachParameter<Ssc2SetPoint1Parameter>()
            .WithFactor(DistanceScalingFactor)
            .WithUnit(DistanceUnit);

        AttachParameter<HistogramDistanceRangeStartFloatParameter>();
        AttachParameter<HistogramDistanceRangeEndFloatParameter>();

        var distance = AttachParameter<DistanceParameter>().WithFactor(DistanceScalingFactor).WithNumberFormat(NumberFormat.ThreeDecimal);

        // Raw value 1 is offered as the Distance source, which is the state the signal description
        // above is keyed on.
        AttachParameter<MdcSourceParameter>()
            .WithState(new DeviceState(1L, MdcSourceParameter.States.Distance));

        // A null bound leaves that side open, so passing only a maximum adds no minimum limit to
        // any of the three parameters.
        if (DistanceMinRange != null)
        {
            distanceSsc1SetPoint1.WithMinLimit(DistanceMinRange.Value);
            distanceSsc2SetPoint1.WithMinLimit(DistanceMinRange.Value);
            distance.WithMinLimit(DistanceMinRange.Value);
        }

        if (DistanceMaxRange != null)
        {
            distanceSsc1SetPoint1.WithMaxLimit(DistanceMaxRange.Value);
            distanceSsc2SetPoint1.WithMaxLimit(DistanceMaxRange.Value);
            distance.WithMaxLimit(DistanceMaxRange.Value);
        }
    }

    public override void AttachCommands()
    {
        // Each teach step, start, apply and cancel, lists both channels' second setpoints as
        // dependents.
        AttachCommand<StaticTeachSetPoint2Command>().WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>();
        AttachCommand<ApplyTeachCommand>().WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>();
        AttachCommand<CancelTeachCommand>().WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>();
    }

    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<DistanceResettableHistogramParameterSet>();
    }

    private double CutMeasurementValueSignalFunc(double value)
    {
        // Comparing with a null DistanceMaxRange yields false under lifted operators, so without a
        // maximum only negatives become NaN. With a maximum of 500, 600 and -1 both become NaN
        // while 250 passes through. When the source is not Distance, every value is returned
        // unchanged.
        if (GetParameter<IMdcSourceParameter>().IsDistanceActive() && (value < 0 || value > DistanceMaxRange!))
            return double.NaN;
        return value;
    }
}
