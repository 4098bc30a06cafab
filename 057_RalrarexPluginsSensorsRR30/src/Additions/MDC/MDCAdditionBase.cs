/*
 * Attaches the MDC signal set to a device model. Every signal is bound to the model's
 * IMdcSourceParameter and gets its source descriptions from abstract factory methods that each
 * sensor subclass implements. AttachSignals decides which process-data subindex feeds each signal
 * and passes a scale factor and unit where needed. The constructor's scale-and-hold flag adds a
 * scale input and a hold output, and it moves the other output signals up one subindex. A
 * protected helper turns distances past the constructor's range into NaN.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.RR30.Additions.MDC
{
    // This class is abstract and must implement the SignalsDescriptions methods in the child class.
    // Example:   protected override IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForMDCPDI()
    public abstract class MDCAdditionBase : DeviceModelAdditionBase
    {
        /// <summary>
        /// Per instance, so each sensor keeps the cutoff given to its own constructor for
        /// SetScaledDistanceValueToNaNFunc.
        /// </summary>
        private readonly double _distanceMaxRangeValue;

        /// <summary>
        /// When true, AttachSignals adds the scale and hold signals and moves the find-me and
        /// transducer outputs from subindexes 1 and 2 to 2 and 3.
        /// </summary>
        private readonly bool _hasScaleAndHold;

        /// <summary>
        /// Both values are stored once here and read later by AttachSignals and
        /// SetScaledDistanceValueToNaNFunc, so they are fixed for the life of the instance.
        /// </summary>
        protected MDCAdditionBase(double distanceMaxRange, bool hasScaleAndHold = false) 
        {
            _distanceMaxRangeValue = distanceMaxRange;
            _hasScaleAndHold = hasScaleAndHold;
        }

        /// <summary>
        /// Used for all five peak distance signals, so a subclass can override it to rescale raw
        /// distances in one place. The default of 1 leaves them as they are.
        /// </summary>
        protected virtual double PeakDistanceScaleFactor => 1d;

        public override void AttachSignals()
        {
            // The measurement value is the only input whose descriptions come from a subclass
            // method with no subindex argument.
            AttachSignal<MeasurementValueSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForMDCPDI(), null);

            // Peak inputs run downward from subindex 10, with distance above amplitude for each
            // peak. Peak0 uses 10 and 9, Peak1 uses 8 and 7, and so on down to Peak4 at 2 and 1.
            AttachSignal<Peak0DistanceSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(10, PeakDistanceScaleFactor, Unit.Meter));
            // Every amplitude uses a fixed scale factor of 0.1 in decibels and does not follow
            // PeakDistanceScaleFactor.
            AttachSignal<Peak0AmplitudeSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(9, 0.1, Unit.Decibel));

            AttachSignal<Peak1DistanceSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(8, PeakDistanceScaleFactor, Unit.Meter));
            AttachSignal<Peak1AmplitudeSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(7, 0.1, Unit.Decibel));

            AttachSignal<Peak2DistanceSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(6, PeakDistanceScaleFactor, Unit.Meter));
            AttachSignal<Peak2AmplitudeSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(5, 0.1, Unit.Decibel));

            AttachSignal<Peak3DistanceSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(4, PeakDistanceScaleFactor, Unit.Meter));
            AttachSignal<Peak3AmplitudeSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(3, 0.1, Unit.Decibel));

            AttachSignal<Peak4DistanceSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(2, PeakDistanceScaleFactor, Unit.Meter));
            AttachSignal<Peak4AmplitudeSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(1, 0.1, Unit.Decibel));

            // State inputs use the default scale factor of 1 and no unit, at subindexes 13, 14,
            // 18, 15 and 16.
            AttachSignal<Ssc1StateSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(13));
            AttachSignal<Ssc2StateSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(14));
            AttachSignal<Ssc4StateSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(18));
            AttachSignal<QualityBitStateSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(15));
            AttachSignal<AlarmStateSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(16));

            if (_hasScaleAndHold)
            {
                // The scale input comes from subindex 12 and is the only signal here that is given
                // an explicit title.
                AttachSignal<ScaleSignal>()
                    .WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDIsWith(12))
                    .WithTitle("Scale");

                // Each output signal gets two description sets for the same subindex, one built
                // with isSet false and one with isSet true.
                AttachSignal<HoldPdoSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDOsWith(1, false), CreateSignalDescriptionsForPDOsWith(1, true));

                AttachSignal<FindMePdoSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDOsWith(2, false), CreateSignalDescriptionsForPDOsWith(2, true));
                AttachSignal<TransducerPdoSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDOsWith(3, false), CreateSignalDescriptionsForPDOsWith(3, true));
            }
            else
            {
                // Without scale-and-hold, find-me takes subindex 1 and transducer takes 2.
                AttachSignal<FindMePdoSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDOsWith(1, false), CreateSignalDescriptionsForPDOsWith(1, true));
                AttachSignal<TransducerPdoSignal>().WithMultipleSources(GetParameter<IMdcSourceParameter>(), CreateSignalDescriptionsForPDOsWith(2, false), CreateSignalDescriptionsForPDOsWith(2, true));
            }
        }

        // This is to handle the distance because of some problems with LC WPF Libraries.
        // We can't compute NaN values in the Linear Meters display and it isn't possible to create custom Meters.
        protected double SetScaledDistanceValueToNaNFunc(double value)
        {
            // A value exactly at the cutoff is kept, because the test is strictly greater. With a
            // cutoff of 6, an input of 6.0 returns 6.0 and 6.5 returns NaN. A NaN input fails the
            // comparison and comes back as NaN.
            return value > _distanceMaxRangeValue ? double.NaN : value;
        }

        /// <summary>
        /// For example, CreateIDForPDI("Distance") yields "PI_ProcessDataIn_Distance_SubIndex11",
        /// and passing 9 gives "PI_ProcessDataIn_Distance_SubIndex9".
        /// </summary>
        protected static string CreateIDForPDI(string signalType, int subIndex = 11) 
        {
            return $"PI_ProcessDataIn_{signalType}_SubIndex{subIndex}";
        }

        protected static string CreateIDForPDO(string signalType, int subIndex, bool isSet)
        {
            // The SET_ prefix is the only difference between the two IDs for one output.
            string processDataSetPrefix = isSet ? "SET_" : string.Empty;
            // For example, CreateIDForPDO("Hold", 1, true) yields
            // "SET_PO_ProcessDataOut_Hold_SubIndex1", and with isSet false it yields
            // "PO_ProcessDataOut_Hold_SubIndex1".
            return $"{processDataSetPrefix}PO_ProcessDataOut_{signalType}_SubIndex{subIndex}";
        }

        /// <summary>
        /// Called once per AttachSignals run to describe the sources of the measurement value
        /// signal.
        /// </summary>
        protected abstract IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForMDCPDI();
        /// <summary>
        /// Receives the subindex, scale factor and unit that AttachSignals picks for each input
        /// signal. Callers that omit the last two get a scale factor of 1 and Unit.None.
        /// </summary>
        protected abstract IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForPDIsWith(int subIndex, double scaleFactor = 1, Unit unit = Unit.None);
        /// <summary>
        /// Called twice for each output signal, with isSet false and then true. Implementations can
        /// use CreateIDForPDO to keep the two IDs paired.
        /// </summary>
        protected abstract IEnumerable<NumericSignalDescription> CreateSignalDescriptionsForPDOsWith(int subIndex, bool isSet);
    }
}
