/*
 * Configures a sensor's MDC addition. It attaches a distance parameter that is scaled by 1/1000
 * and bounded by the range given to the constructor. It also attaches a source selector whose
 * device codes 1 to 6 pick Distance, Velocity, Amplitude, SSC1, SSC2 and SSC4. The three overrides
 * describe numeric signals for those same six sources in the same order, and differ only in how
 * each signal ID is built and in the scale, unit and title source they attach. The constructor
 * stores the range in fields that AttachParameters reads later, and passes only the maximum to the
 * base.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.RR30.Additions.MDC;

/// <summary>
/// Beyond the two range bounds this class keeps no state of its own; the whole MDC signal layout
/// comes from the three description overrides.
/// </summary>
public class SinglePeakMDCAddition : MDCAdditionBase
{
    /// <summary>
    /// Lower distance bound in the unscaled units the constructor receives; only AttachParameters
    /// reads it, as the distance parameter's minimum limit.
    /// </summary>
    private long _distanceMinRangeValue;
    /// <summary>
    /// Upper bound, also unscaled; AttachParameters uses it as the maximum limit, while the base
    /// got this value times 1/1000, so 30000 here matches 30 there.
    /// </summary>
    private long _distanceMaxRangeValue;

    /// <summary>
    /// Only the maximum range reaches the base constructor, scaled by the same 1/1000 factor as the
    /// distances it is compared with; the minimum is kept here and used solely as the distance
    /// parameter's lower limit.
    /// </summary>
    public SinglePeakMDCAddition(long distanceMinRange, long distanceMaxRange)
        : base(distanceMaxRange * (1d / 1000), false)
    {
        _distanceMinRangeValue = distanceMinRange;
        _distanceMaxRangeValue = distanceMaxRange;
    }

    /// <summary>
    /// Attaches both parameters through fluent builders; the distance limits come from the
    /// constructor's fields, so they reflect whatever range the instance was created with.
    /// </summary>
    public override void AttachParameters()
    {
        // The factor 1/1000 matches the base constructor's scaling and the 0.001 of the PDI
        // distance signal, so a raw 2500 reads as 2.5; the NaN threshold for the scaled value is
        // handed to the inherited SetScaledDistanceValueToNaNFunc.
        AttachParameter<DistanceParameter>()
            .WithNaNThresholdForScaledValue(SetScaledDistanceValueToNaNFunc)
            .WithFactor(1d / 1000)
            .WithMinLimit(_distanceMinRangeValue)
            .WithMaxLimit(_distanceMaxRangeValue);

        // Device codes 1 to 6 map one to one onto the six sources that each signal list below
        // describes, so the states here and the entries in those lists must stay in step. The MDC
        // min range, max range, unit code and scale exponent parameters are registered as
        // dependents of this selector.
        AttachParameter<MdcSourceParameter>()
            .WithState(new DeviceState(
                1,
                MdcSourceParameter.States.Distance))
            .WithState(new DeviceState(
                2,
                MdcSourceParameter.States.Velocity))
            .WithState(new DeviceState(
                3,
                MdcSourceParameter.States.Amplitude))
            .WithState(new DeviceState(
                4,
                MdcSourceParameter.States.Ssc1))
            .WithState(new DeviceState(
                5,
                MdcSourceParameter.States.Ssc2))
            .WithState(new DeviceState(
                6,
                MdcSourceParameter.States.Ssc4))
            .WithDependentParameter<MdcMinRangeParameter>()
            .WithDependentParameter<MdcMaxRangeParameter>()
            .WithDependentParameter<MdcUnitCodeParameter>()
            .WithDependentParameter<MdcScaleExponentParameter>();
    }

    /// <summary>
    /// Builds every ID with the fixed sub-index 11 and takes titles from the state flag; each
    /// source gets its own scale and unit, e.g. a raw distance of 12345 at 0.001 becomes 12.345 m
    /// and an amplitude of 50 at 0.1 becomes 5 pulses, while velocity and the three SSC values pass
    /// through at factor 1.
    /// </summary>
    protected override IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForMDCPDI()
    {
        return new List<NumericSignalDescription>
        {
            new NumericSignalDescription(
                MdcSourceParameter.States.Distance,
                TitleSource.StateFlag,
                MDCAdditionBase.CreateIDForPDI("Distance", 11),
                0.001,
                Unit.Meter,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Velocity,
                TitleSource.StateFlag,
                MDCAdditionBase.CreateIDForPDI("Velocity", 11),
                1,
                Unit.MeterPerSecond,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Amplitude,
                TitleSource.StateFlag,
                MDCAdditionBase.CreateIDForPDI("Amplitude", 11),
                0.1,
                Unit.Pulses,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc1,
                TitleSource.StateFlag,
                MDCAdditionBase.CreateIDForPDI("SSC1", 11),
                1,
                Unit.Ampere,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc2,
                TitleSource.StateFlag,
                MDCAdditionBase.CreateIDForPDI("SSC2", 11),
                1,
                Unit.Ampere,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc4,
                TitleSource.StateFlag,
                MDCAdditionBase.CreateIDForPDI("SSC4", 11),
                1,
                Unit.Ampere,
                NumberFormat.General)
        };
    }

    /// <summary>
    /// Same six sources, but the caller sets the sub-index and one scale and unit for all of them
    /// (1 and Ampere when omitted), and titles come from the descriptor instead of the state flag.
    /// </summary>
    protected override IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForPDIsWith(int subIndex, double scaleFactor = 1, Unit unit = Unit.Ampere)
    {
        return new List<NumericSignalDescription>
        {
            new NumericSignalDescription(
                MdcSourceParameter.States.Distance,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDI("Distance", subIndex),
                scaleFactor,
                unit,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Velocity,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDI("Velocity", subIndex),
                scaleFactor,
                unit,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Amplitude,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDI("Amplitude", subIndex),
                scaleFactor,
                unit,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc1,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDI("SSC1", subIndex),
                scaleFactor,
                unit,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc2,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDI("SSC2", subIndex),
                scaleFactor,
                unit,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc4,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDI("SSC4", subIndex),
                scaleFactor,
                unit,
                NumberFormat.General)
        };
    }

    /// <summary>
    /// Passes the isSet flag to CreateIDForPDO together with the sub-index for every ID; scale 1
    /// and Ampere are fixed here whatever the source.
    /// </summary>
    protected override IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForPDOsWith(int subIndex, bool isSet)
    {
        return new List<NumericSignalDescription>
        {
            new NumericSignalDescription(
                MdcSourceParameter.States.Distance,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDO("Distance", subIndex, isSet),
                1,
                Unit.Ampere,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Velocity,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDO("Velocity", subIndex, isSet),
                1,
                Unit.Ampere,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Amplitude,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDO("Amplitude", subIndex, isSet),
                1,
                Unit.Ampere,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc1,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDO("SSC1", subIndex, isSet),
                1,
                Unit.Ampere,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc2,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDO("SSC2", subIndex, isSet),
                1,
                Unit.Ampere,
                NumberFormat.General),
            new NumericSignalDescription(
                MdcSourceParameter.States.Ssc4,
                TitleSource.Descriptor,
                MDCAdditionBase.CreateIDForPDO("SSC4", subIndex, isSet),
                1,
                Unit.Ampere,
                NumberFormat.General)
        };
    }
}
