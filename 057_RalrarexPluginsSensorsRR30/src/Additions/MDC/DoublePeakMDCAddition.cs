/*
 * Sets up a measuring-data-channel addition for two reflectors. It attaches a distance parameter
 * bounded by the raw limits given at construction. It also attaches a source parameter that maps
 * device codes to seven sources (two distances, two amplitudes, three SSC) and builds matching
 * signal descriptions in MDC, PDI and PDO form. The constructor must run before AttachParameters,
 * which reads the stored limits. All three description builders list the sources in the same
 * order, so a source added to one should be added to the others.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.RR30.Additions.MDC;

public class DoublePeakMDCAddition : MDCAdditionBase
{
    /// <summary>
    /// Raw upper bound, unscaled, used directly as the distance parameter's max limit.
    /// </summary>
    private readonly long _distanceMaxRangeValue;
    /// <summary>
    /// Raw lower bound, used only as the distance parameter's min limit; unlike the maximum, it is
    /// not passed to the base.
    /// </summary>
    private readonly long _distanceMinRangeValue;

    /// <summary>
    /// The maximum is passed to the base scaled by the same 1e-3 factor as the distances it is
    /// compared with, and is stored here in raw units for the distance parameter's upper limit.
    /// </summary>
    public DoublePeakMDCAddition(long distanceMinRange, long distanceMaxRange, bool hasScaleAndHold = false) : base(distanceMaxRange * 1e-3, hasScaleAndHold)
    {
        // For example, distanceMaxRange 5000 gives the base 5.0 but keeps 5000 here.
        _distanceMinRangeValue = distanceMinRange;
        _distanceMaxRangeValue = distanceMaxRange;
    }

    /// <summary>
    /// Supplies 10 to the base in place of its own peak distance factor.
    /// </summary>
    protected override double PeakDistanceScaleFactor => 10;

    public override void AttachParameters()
    {
        // Factor 1e-3 turns a raw reading of 1500 into 1.5, while the min and max limits stay in
        // raw units. The base's NaN threshold function decides when the scaled value is shown as
        // NaN.
        AttachParameter<DistanceParameter>()
            .WithTitle("Reflector 1")
            .WithNaNThresholdForScaledValue(SetScaledDistanceValueToNaNFunc)
            .WithFactor(1e-3)
            .WithMinLimit(_distanceMinRangeValue)
            .WithMaxLimit(_distanceMaxRangeValue);

        // Device codes 1, 3, 7, 9, 4, 5 and 6 select the sources in that order, and only the two
        // distance states carry a title. The four dependent parameters are tied to whichever
        // source is chosen.
        AttachParameter<MdcSourceParameter>()
            .WithState(new DeviceState(1, MdcSourceParameter.States.Distance1, "Reflector 1"))
            .WithState(new DeviceState(3, MdcSourceParameter.States.Amplitude1, null))
            .WithState(new DeviceState(7, MdcSourceParameter.States.Distance2, "Reflector 2"))
            .WithState(new DeviceState(9, MdcSourceParameter.States.Amplitude2, null))
            .WithState(new DeviceState(4, MdcSourceParameter.States.Ssc1, null))
            .WithState(new DeviceState(5, MdcSourceParameter.States.Ssc2, null))
            .WithState(new DeviceState(6, MdcSourceParameter.States.Ssc4, null))
            .WithDependentParameter<MdcMinRangeParameter>()
            .WithDependentParameter<MdcMaxRangeParameter>()
            .WithDependentParameter<MdcUnitCodeParameter>()
            .WithDependentParameter<MdcScaleExponentParameter>()
            ;
    }

    /// <summary>
    /// Each source gets a fixed scale and unit here: distances 1e-3 in meters (raw 2500 gives 2.5
    /// m), amplitudes 0.1 in dBm (raw -450 gives -45.0 dBm), SSC values 1 with no unit. The
    /// distances get explicit titles matching their state titles, and the rest take their title
    /// from the state flag.
    /// </summary>
    protected override IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForMDCPDI()
    {
        return new List<NumericSignalDescription>
        {
            new(
                MdcSourceParameter.States.Distance1, "Reflector 1", CreateIDForPDI("Distance1"),
                1e-3, Unit.Meter),
            new(
                MdcSourceParameter.States.Amplitude1, source: TitleSource.StateFlag, CreateIDForPDI("Amplitude1"),
                0.1, Unit.Dbm),
            new(
                MdcSourceParameter.States.Distance2, "Reflector 2", CreateIDForPDI("Distance2"),
                1e-3, Unit.Meter),
            new(
                MdcSourceParameter.States.Amplitude2, source: TitleSource.StateFlag, CreateIDForPDI("Amplitude2"),
                0.1, Unit.Dbm),
            new(
                MdcSourceParameter.States.Ssc1, source: TitleSource.StateFlag,  CreateIDForPDI("SSC1"),
                1, Unit.None),
            new(
                MdcSourceParameter.States.Ssc2, source: TitleSource.StateFlag, CreateIDForPDI("SSC2"),
                1, Unit.None),
            new(
                MdcSourceParameter.States.Ssc4, source: TitleSource.StateFlag,  CreateIDForPDI("SSC4"),
                1, Unit.None),
        };
    }

    /// <summary>
    /// Unlike the MDC form, all seven entries share the caller's scaleFactor and unit, take titles
    /// from the descriptor, and embed subIndex in each ID. With the defaults, values pass through
    /// unscaled and unitless.
    /// </summary>
    protected override IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForPDIsWith(int subIndex, double scaleFactor = 1.0,  Unit unit = Unit.None)
    {
        return new List<NumericSignalDescription>
        {
            new(
                MdcSourceParameter.States.Distance1,
                source: TitleSource.Descriptor,
                id: CreateIDForPDI("Distance1", subIndex), scaleFactor, unit),
            new(
                MdcSourceParameter.States.Amplitude1,
                source: TitleSource.Descriptor,
                id: CreateIDForPDI("Amplitude1", subIndex), scaleFactor, unit),
            new(
                MdcSourceParameter.States.Distance2,
                source: TitleSource.Descriptor,
                id: CreateIDForPDI("Distance2", subIndex), scaleFactor, unit),
            new(
                MdcSourceParameter.States.Amplitude2,
                source: TitleSource.Descriptor,
                id: CreateIDForPDI("Amplitude2", subIndex), scaleFactor, unit),
            new(
                MdcSourceParameter.States.Ssc1,
                source: TitleSource.Descriptor,
                id: CreateIDForPDI("SSC1", subIndex), scaleFactor, unit),
            new(
                MdcSourceParameter.States.Ssc2,
                source: TitleSource.Descriptor,
                id: CreateIDForPDI("SSC2", subIndex), scaleFactor, unit),
            new(
                MdcSourceParameter.States.Ssc4,
                source: TitleSource.Descriptor,
                id: CreateIDForPDI("SSC4", subIndex), scaleFactor, unit)
        };
    }

    /// <summary>
    /// No scale factor or unit is given here, so only the source, the descriptor title and an ID
    /// are set. Each ID combines the source name, subIndex and isSet, so set and non-set variants
    /// of the same subIndex get distinct IDs.
    /// </summary>
    protected override IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForPDOsWith(int subIndex, bool isSet)
    {
        return new List<NumericSignalDescription>
        {
            new(
                MdcSourceParameter.States.Distance1,
                source: TitleSource.Descriptor,
                id: CreateIDForPDO("Distance1", subIndex, isSet)),
            new(
                MdcSourceParameter.States.Amplitude1,
                source: TitleSource.Descriptor,
                id: CreateIDForPDO("Amplitude1", subIndex, isSet)),
            new(
                MdcSourceParameter.States.Distance2,
                source: TitleSource.Descriptor,
                id: CreateIDForPDO("Distance2", subIndex, isSet)),
            new(
                MdcSourceParameter.States.Amplitude2,
                source: TitleSource.Descriptor,
                id: CreateIDForPDO("Amplitude2", subIndex, isSet)),
            new(
                MdcSourceParameter.States.Ssc1,
                source: TitleSource.Descriptor,
                id: CreateIDForPDO("SSC1", subIndex, isSet)),
            new(
                MdcSourceParameter.States.Ssc2,
                source: TitleSource.Descriptor,
                id: CreateIDForPDO("SSC2", subIndex, isSet)),
            new(
                MdcSourceParameter.States.Ssc4,
                source: TitleSource.Descriptor,
                id: CreateIDForPDO("SSC4", subIndex, isSet))
        };
    }
}
