/*
 * Names the switch modes a wrapped LongParameter can report and adds queries over them. Two fixed
 * lists tell callers which modes use two set points (Window, TwoPoint) and which use one
 * (SinglePoint). GetEachStateExceptDisabled builds a choice list from the enum itself. IsDisabled
 * and IsActive test the current value through the inherited IsStateActive, so IsActive is true for
 * every mode other than Disabled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc
{
    public abstract class SscSwitchModeParameterBase : LongParameterDecoratorBase, ISscSwitchModeParameter
    {
        /// <summary>
        /// Members 0 to 59 have explicit numbers, and the five after OuterWindow take the next
        /// implicit values, from WindowSuppressOn = 60 to PulsedWidth = 64. Add new members at the
        /// end, because inserting one before them shifts those implicit values.
        /// </summary>
        public enum States
        {
            [Description("Single point")]
            SinglePoint = 0,

            [Description("Two point")]
            TwoPoint = 1,

            Disabled = 2,

            Window = 3,

            /// <summary>
            /// Window with a hysteresis band, which the chart sliders show with both set points
            /// (ChartUtils.SetChartSliderToChart); no device of this layout reports it.
            /// </summary>
            WindowHysteresis = 4,

            // The switch modes the sensor plugins name.
            Active = 5,
            [Description("Adjustable switch point")]
            AdjustableSwitchPoint = 6,
            [Description("Average temperature window")]
            AverageTemperatureWindow = 7,
            Diode = 8,
            [Description("Distance measurement")]
            DistanceMeasurement = 9,
            [Description("Distance window")]
            DistanceWindow = 10,
            Double = 11,
            [Description("FDW mode")]
            FDWMode = 12,
            [Description("Halt go value comparison")]
            HaltGoValueComparison = 13,
            Hnc = 14,
            Hno = 15,
            Hysteresis = 16,
            [Description("Hysteresis inverted")]
            HysteresisInverted = 17,
            [Description("Hysteresis normally close")]
            HysteresisNormallyClose = 18,
            [Description("Hysteresis normally open")]
            HysteresisNormallyOpen = 19,
            [Description("Hysteresis plus")]
            HysteresisPlus = 20,
            Inside = 21,
            Middle = 22,
            Modulo = 23,
            Normal = 24,
            [Description("Normally closed")]
            NormallyClosed = 25,
            [Description("Normally open")]
            NormallyOpen = 26,
            On = 27,
            Outside = 28,
            [Description("Point teaching")]
            PointTeaching = 29,
            Positive = 30,
            [Description("Preassure hysteresis")]
            PreassureHysteresis = 31,
            [Description("Preassure window")]
            PreassureWindow = 32,
            Range = 33,
            [Description("Set and reset")]
            SetAndReset = 34,
            [Description("Set in range")]
            SetInRange = 35,
            [Description("Set point")]
            SetPoint = 36,
            [Description("Sin single")]
            SinSingle = 37,
            [Description("Single point as range")]
            SinglePointAsRange = 38,
            [Description("Single threshold")]
            SingleThreshold = 39,
            [Description("Switch point lower")]
            SwitchPointLower = 40,
            [Description("Switch point upper")]
            SwitchPointUpper = 41,
            [Description("Teach normally open")]
            TeachNormallyOpen = 42,
            Thermal = 43,
            Timer = 44,
            Tolerance = 45,
            [Description("TP HNC")]
            TpHnc = 46,
            [Description("Width teaching")]
            WidthTeaching = 47,
            [Description("Window cmp")]
            WindowCmp = 48,
            [Description("Window in out")]
            WindowInOut = 49,
            [Description("Window inverse")]
            WindowInverse = 50,
            [Description("Window mode enhanced")]
            WindowModeEnhanced = 51,
            [Description("Window monitoring")]
            WindowMonitoring = 52,
            [Description("Window normally close")]
            WindowNormallyClose = 53,
            [Description("Window normally open")]
            WindowNormallyOpen = 54,
            [Description("Window solid")]
            WindowSolid = 55,
            Wnc = 56,
            Wno = 57,
            /// <summary>
            /// Invalid is an ordinary member here: GetEachStateExceptDisabled keeps it, and
            /// IsActive returns true while it is the current state.
            /// </summary>
            Invalid = 58,
            [Description("Outer window")]
            OuterWindow = 59,
            /// <summary>
            /// The switch modes of the Selrivan plugin's pages.
            /// </summary>
            [Description("Window, suppress on")]
            WindowSuppressOn,
            Threshold,
            [Description("Window I/O")]
            WindowIo,
            // The switch mode of the ultrasonic sensors (Uxxx) of their own.
            [Description("Fixed frequency point")]
            FixedFrequencyPoint,
            // The pulse mode of the RR30's switching channels.
            [Description("Pulsed width")]
            PulsedWidth
        }

        /// <summary>
        /// Returns a new list on each call, typed as System.Enum, that holds only Window and
        /// TwoPoint. Other window modes, such as WindowNormallyOpen or WindowHysteresis, are not in
        /// it.
        /// </summary>
        public IEnumerable<System.Enum> GetStatesWhereTwoPointsAreSupported()
        {
            return new List<System.Enum>
            {
                States.Window,
                States.TwoPoint
            };
        }

        /// <summary>
        /// Returns a new list whose sole member is SinglePoint. A mode that is in neither this list
        /// nor the two-point list, such as Hysteresis, matches neither query.
        /// </summary>
        public IEnumerable<System.Enum> GetStatesWhereOnlyOnePointIsSupported()
        {
            return new List<System.Enum>
            {
                States.SinglePoint
            };
        }

        /// <summary>
        /// Enum.GetValues yields all 65 members in ascending numeric order. Except removes Disabled
        /// (and would also drop duplicates), leaving 64 values from SinglePoint (0) to PulsedWidth
        /// (64), boxed as System.Enum. The query is lazy, so it runs again each time the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<System.Enum> GetEachStateExceptDisabled()
        {
            return System
                .Enum
                .GetValues(typeof(States))
                .Cast<States>()
                .Except(new[] { States.Disabled })
                .Cast<System.Enum>();
        }

        /// <summary>
        /// True only when the inherited IsStateActive reports Disabled as the wrapped parameter's
        /// current state.
        /// </summary>
        public bool IsDisabled()
        {
            return IsStateActive(States.Disabled);
        }

        /// <summary>
        /// Plain negation of IsDisabled, so any state other than Disabled, Invalid included, counts
        /// as active.
        /// </summary>
        public bool IsActive()
        {
            return !IsDisabled();
        }

        protected SscSwitchModeParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
