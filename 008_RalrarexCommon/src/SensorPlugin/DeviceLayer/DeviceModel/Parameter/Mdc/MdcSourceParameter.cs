/*
 * Reads the MDC source selection, sub-index 1 of V_PdiProcessValueSelection, as a long and lets
 * callers ask which source it currently names. The nested States enum lists the sources of several
 * device families in separate numbering blocks. Each Is...Active method tests one enum entry
 * through the inherited IsStateActive, and a few combine two such checks with a logical or, so a
 * device family's own entry and a shared one lead to the same answer.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc
{
    public class MdcSourceParameter : LongParameterDecoratorBase, IMdcSourceParameter
    {
        /// <summary>
        /// Values fall in four ranges, 0 to 43, 100 to 121, 200 to 206 and 300, and none repeat, so
        /// a new entry must land on a free value.
        /// </summary>
        public enum States
        {
            [Title("SSC 1 Switch Counter")]          [Description("SSC 1 switch counter")]                   Ssc1SwitchCounter = 0,
            [Title("SSC 2 Switch Counter")]          [Description("SSC 2 switch counter")]                   Ssc2SwitchCounter = 1,
            [Title("SSC 3 Switch Counter")]          [Description("SSC 3 switch counter")]                   Ssc3SwitchCounter = 2,
            [Title("SSC 4 Switch Counter")]          [Description("SSC 4 switch counter")]                   Ssc4SwitchCounter = 3,
            [Title("Process Temperature")]           [Description("Process temperature")]                    ProcessTemperature = 4,
            [Title("Quality Value")]                 [Description("Quality value")]                          QualityValue = 5,
            [Title("Intensity Value")]               [Description("Intensity value")]                        IntensityValue = 6,
            [Title("Attenuation Value")]             [Description("Attenuation value")]                      AttenuationValue = 7,
            [Title("Process Value")]                 [Description("Process value")]                          ProcessValue = 8,
            [Title("Min. Process Value")]            [Description("Min. process value")]                     MinProcessValue = 9,
            [Title("Max. Process Value")]            [Description("Max. process value")]                     MaxProcessValue = 10,
            [Title("Peak-Peak Process Value")]       [Description("Peak-Peak process value")]                PeakPeakProcessValue = 11,
            [Title("S&H Process Value")]             [Description("S&H process value")]                      SampleAndHoldProcessValue = 12,
            [Title("S&H Delta Process Value")]       [Description("S&H Delta process value")]                SampleAndHoldDeltaProcessValue = 13,   
            /// <summary>
            /// Level through Pressure have explicit values but, unlike the entries above, no Title
            /// or Description attribute.
            /// </summary>
            Level = 14,
            Distance = 15,
            Frequency = 16,
            Pressure = 17,
            /// <summary>
            /// Sources that the state checks of <see cref="IMdcSourceParameter"/> and the measurement
            /// group name; a device gives their raw values through its states.
            /// </summary>
            Distance1,
            /// <summary>
            /// Counting on from Pressure = 17, Distance1 is 18 and Distance2 is 19; this run ends
            /// at Temperature2 with 28.
            /// </summary>
            Distance2,
            Velocity,
            Amplitude,
            Amplitude1,
            Amplitude2,
            Ssc1SignalLevel,
            Ssc1Quality,
            Peak0AmplitudeAndDistance,
            Peak1AmplitudeAndDistance,
            /// <summary>
            /// Temperature2's value 28 anchors StateTeachingSp1, so inserting an entry anywhere
            /// above it also renumbers that later block.
            /// </summary>
            [Title("Process Temperature 2")]         [Description("Process temperature 2")]                  Temperature2,
            /// <summary>
            /// Numbering restarts at 200, so Output_Value is 201 and Logic_Output is 202.
            /// </summary>
            Physical_Input_Signal = 200,
            Output_Value,
            Logic_Output,

            /// <summary>
            /// The OF10's sources: the measured value, its peak and valley hold, and the position.
            /// </summary>
            [Description("Measured value")]                                                          Measured,
            /// <summary>
            /// Measured follows Logic_Output, so Measured is 203, Peak 204, Valley 205 and Position
            /// 206.
            /// </summary>
            [Description("Peak value")]                                                              Peak,
            [Description("Valley value")]                                                            Valley,
            [Description("Position")]                                                                Position,
            /// <summary>
            /// The sources of the Selrivan plugin: the six its device gives (raw 1 to 6) and those its pages check.
            /// </summary>
            StateTeachingSp1 = Temperature2 + 1,
            /// <summary>
            /// StateTeachingSp1 is Temperature2 + 1 = 29, so this entry is 30, and the run counts
            /// on to Triggering at 43.
            /// </summary>
            StateTeachingSp2,
            StateZero,
            StateThree,
            StateFour,
            StateFive,
            Measurement,
            /// <summary>
            /// None is an ordinary member with value 36, not zero, so default(States), which is 0,
            /// is Ssc1SwitchCounter.
            /// </summary>
            None,
            /// <summary>
            /// Ssc2SwitchActive to Ssc4SwitchActive (37 to 39) are separate from the entries that
            /// IsSsc2Active to IsSsc4Active test.
            /// </summary>
            Ssc2SwitchActive,
            Ssc3SwitchActive,
            Ssc4SwitchActive,
            DistanceAndFrequency,
            FrequencyAndDistanceAlg2,
            FineMdcAlignment,
            Triggering,
            /// <summary>
            /// The O200's distance source (raw 1), numbered apart from the others.
            /// </summary>
            [Description("Distance inside measuring range")]
            DistanceInsideMeasuringRange = 300,
            // The sources the ultrasonic sensors (Uxxx) name (numbered apart from the implicit values
            // that follow the names above).
            Alternative1 = 100,
            /// <summary>
            /// Alternative1 restarts numbering at 100, so AnalogInput is 101, and the block runs
            /// without gaps to CurrentDropped at 121.
            /// </summary>
            [Description("Analog input")] AnalogInput,
            [Description("Application data")] ApplicationData,
            Average,
            Cog,
            Current,
            [Description("Operating hours")] OperatingHours,
            Primary,
            [Description("Primary and secondary")] PrimarySecondary,
            Setup,
            [Description("SSC 1 stationary value")] SSC1_STATIONARY_VALUE,
            [Description("SSC 2 stationary value")] SSC2_STATIONARY_VALUE,
            [Description("Supply voltage")] SupplyVoltage,
            /// <summary>
            /// Ssc1, Ssc2 and Ssc4 (113 to 115) are the second entries that IsSsc1Active,
            /// IsSsc2Active and IsSsc4Active accept; there is no Ssc3 counterpart, so IsSsc3Active
            /// checks only the counter.
            /// </summary>
            [Description("SSC 1")] Ssc1,
            [Description("SSC 2")] Ssc2,
            [Description("SSC 4")] Ssc4,
            // The sources the OTxxx's documents name besides those above (numbered after them).
            MeasurementWithQuality,
            /// <summary>
            /// MeasurementWithQuality follows Ssc4 = 115, so it is 116 and FsmMode is 117.
            /// </summary>
            FsmMode,
            PointMode,
            TempObj,
            TempMeas,
            CurrentDropped
        }

        /// <summary>
        /// The constructor only passes the built LongParameter to the decorator base, and all state
        /// checks read through that base.
        /// </summary>
        public MdcSourceParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Every check below asks whether one enum entry is the active state, so each source maps
        /// to exactly one method; an SSC switch counter is either its counter entry or the SSC entry
        /// (Ssc1, Ssc2, Ssc4) that the OTxxx and RR30 models give it.
        /// </summary>
        public bool IsLevelActive() { return IsStateActive(States.Level); }

        public bool IsDistanceActive() { return IsStateActive(States.Distance); }

        /// <summary>
        /// True when the source is Distance (15) or Distance1 (18).
        /// </summary>
        public bool IsDistanceOrDistance1Active() { return IsDistanceActive() || IsDistance1Active(); }

        public bool IsDistance1Active() { return IsStateActive(States.Distance1); }

        public bool IsDistance2Active() { return IsStateActive(States.Distance2); }

        public bool IsVelocityActive() { return IsStateActive(States.Velocity); }

        public bool IsAmplitudeActive() { return IsStateActive(States.Amplitude); }

        /// <summary>
        /// Accepts Amplitude (21) or Amplitude1 (22); Amplitude1 has no check of its own, only this
        /// combined one.
        /// </summary>
        public bool IsAmplitudeOrAmplitude1Active() { return IsAmplitudeActive() || IsStateActive(States.Amplitude1); }

        public bool IsAmplitude2Active() { return IsStateActive(States.Amplitude2); }

        public bool IsSsc1SignalLevelActive() { return IsStateActive(States.Ssc1SignalLevel); }

        public bool IsSsc1QualityActive() { return IsStateActive(States.Ssc1Quality); }

        public bool IsFrequencyActive() { return IsStateActive(States.Frequency); }

        /// <summary>
        /// Raw 0 (Ssc1SwitchCounter) and raw 113 (Ssc1) both make this true, so the two numbering
        /// schemes meet in one check.
        /// </summary>
        public bool IsSsc1Active() { return IsStateActive(States.Ssc1SwitchCounter) || IsStateActive(States.Ssc1); }

        public bool IsSsc2Active() { return IsStateActive(States.Ssc2SwitchCounter) || IsStateActive(States.Ssc2); }

        /// <summary>
        /// Only Ssc3SwitchCounter (2) is tested here.
        /// </summary>
        public bool IsSsc3Active() { return IsStateActive(States.Ssc3SwitchCounter); }

        /// <summary>
        /// Counter entry 3 or Ssc4 entry 115.
        /// </summary>
        public bool IsSsc4Active() { return IsStateActive(States.Ssc4SwitchCounter) || IsStateActive(States.Ssc4); }

        public bool IsQualityValueActive() { return IsStateActive(States.QualityValue); }

        public bool IsIntensityValueActive() { return IsStateActive(States.IntensityValue); }

        public bool IsAttenuationValueActive() { return IsStateActive(States.AttenuationValue); }

        /// <summary>
        /// Tests ProcessValue (8) alone; the min, max, peak-peak and sample-and-hold variants (9 to
        /// 13) are tested by separate methods.
        /// </summary>
        public bool IsProcessValueActive() { return IsStateActive(States.ProcessValue); }

        public bool IsMinProcessValueActive() { return IsStateActive(States.MinProcessValue); }

        public bool IsMaxProcessValueActive() { return IsStateActive(States.MaxProcessValue); }

        public bool IsPeakPeakProcessValueActive() { return IsStateActive(States.PeakPeakProcessValue); }

        public bool IsSampleAndHoldProcessValueActive() { return IsStateActive(States.SampleAndHoldProcessValue); }

        public bool IsSampleAndHoldDeltaProcessValueActive() { return IsStateActive(States.SampleAndHoldDeltaProcessValue); }

        public bool IsPressureActive() { return IsStateActive(States.Pressure); }

        public bool IsProcessTemperatureActive() { return IsStateActive(States.ProcessTemperature); }

        /// <summary>
        /// The other MDC parameters live in V_MdcDescriptor, but the source is read from sub-index
        /// 1 of V_PdiProcessValueSelection.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() { return new LongParameterBuilder<MdcSourceParameter>().WithVariableId("V_PdiProcessValueSelection").WithSubIndex(1).WithTitle("MDC source selection"); }
    }
}
