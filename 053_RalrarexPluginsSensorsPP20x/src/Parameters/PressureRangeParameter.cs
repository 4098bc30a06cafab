/*
 * Wraps the device's pressure range selection and turns its current state into a measuring span
 * and a unit. Each ValueChanged runs UpdateLimitsAndUnit, which maps ActualStateFlag to a lower
 * and upper bound, sets Unit to Psi or Bar through IsInPsiState and replaces ProvidedUiParameter
 * with a new NumericLimiter over those bounds. Dispose removes that subscription before disposing
 * the base. States has three numbered groups: spans from zero in bar (0 to 19), spans from -1 bar
 * (100 to 109) and spans from zero in psi (200 to 212).
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class PressureRangeParameter : LongParameterDecoratorBase,
        IPressureRangeParameter,
        IUnitProvidingParameter,
        ILimiterProvidingParameter
    {
        public PressureRangeParameter(LongParameter parameter) : base(parameter)
        {
            // The handler makes each later change recompute limits and unit; the constructor does
            // not call UpdateLimitsAndUnit itself, so until the first change the limiter stays at
            // 0..0.25 and Unit keeps whatever the base sets.
            ValueChanged += PressureRangeParameter_ValueChanged;
            ProvidedUiParameter = new NumericLimiter(0, 0.25);
        }

        /// <summary>
        /// Settable from outside, but UpdateLimitsAndUnit overwrites any assigned value on the next
        /// value change, and each update builds a new instance rather than altering the old one.
        /// </summary>
        public NumericLimiter ProvidedUiParameter { get; set; }


        public override void Dispose()
        {
            // Removes the handler added in the constructor so UpdateLimitsAndUnit no longer runs
            // for this wrapper once it is disposed.
            ValueChanged -= PressureRangeParameter_ValueChanged;
            base.Dispose();
        }

        public bool IsInPsiState()
        {
            // Tests each of the thirteen psi states in turn; any state from the two bar groups
            // yields false and so leads to a Bar unit.
            return IsStateActive(States.Psi0To5) || IsStateActive(States.Psi0To15) || IsStateActive(States.Psi0To30) ||
                   IsStateActive(States.Psi0To60) || IsStateActive(States.Psi0To100) || IsStateActive(States.Psi0To160) ||
                   IsStateActive(States.Psi0To200) || IsStateActive(States.Psi0To400) || IsStateActive(States.Psi0To600) ||
                   IsStateActive(States.Psi0To1000) || IsStateActive(States.Psi0To1500) || IsStateActive(States.Psi0To3000) ||
                   IsStateActive(States.Psi0To6000);
        }

        private void PressureRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The event arguments are not read; the new state comes from ActualStateFlag inside
            // UpdateLimitsAndUnit.
            UpdateLimitsAndUnit();
        }

        private void UpdateLimitsAndUnit()
        {
            // Both bounds start at 0, so a state without a case below yields a 0..0 limiter while
            // Unit is still set.
            float X = 0f; // Upper limit
            float Y = 0f; // Lower limit

            // Example: state BarNeg1To1_5 (103) sets X to 1.5 and Y to -1, giving a -1..1.5
            // limiter with Unit Bar; state Psi0To100 (204) gives 0..100 with Unit Psi.
            switch (ActualStateFlag)
            {
                case States.Bar0To0_25:
                    X = 0.25f;
                    Y = 0.00f;
                    break;
                case States.Bar0To0_4:
                    X = 0.4f;
                    Y = 0.00f;
                    break;
                // Strengthened variants share the span of their plain counterparts, so the limiter
                // cannot tell the two apart.
                case States.Bar0To2_5:
                case States.Bar0To2_5Strengthened:
                    X = 2.5f;
                    Y = 0.00f;
                    break;
                case States.Bar0To4:
                case States.Bar0To4Strengthened:
                    X = 4.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To6:
                case States.Bar0To6Strengthened:
                    X = 6.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To10:
                    X = 10.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To12:
                    X = 12.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To16:
                    X = 16.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To40:
                    X = 40.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To60:
                    X = 60.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To100:
                    X = 100.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To160:
                    X = 160.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To250:
                    X = 250.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To400:
                    X = 400.0f;
                    Y = 0.00f;
                    break;
                // Bar0To1, Bar0To1_6 and Bar0To25 follow Bar0To400 in value order (17 to 19), so
                // these cases follow the enum numbering, not the size of the span.
                case States.Bar0To1:
                    X = 1.0f;
                    Y = 0.00f;
                    break;
                case States.Bar0To1_6:
                    X = 1.6f;
                    Y = 0.00f;
                    break;
                case States.Bar0To25:
                    X = 25.0f;
                    Y = 0.00f;
                    break;
                // Spans in the 100 group start at -1 bar, so Y is -1 and X is the upper end.
                case States.BarNeg1To1:
                    X = 1.0f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To0:
                    // Here the upper bound is 0, giving a span of -1..0 that lies wholly below
                    // zero.
                    X = 0.0f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To0_6:
                    X = 0.6f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To1_5:
                    X = 1.5f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To3:
                    X = 3.0f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To5:
                    X = 5.0f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To9:
                    X = 9.0f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To15:
                    X = 15.0f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To24:
                    X = 24.0f;
                    Y = -1.0f;
                    break;
                case States.BarNeg1To39:
                    X = 39.0f;
                    Y = -1.0f;
                    break;
                // Psi spans are stored as plain psi numbers without conversion to bar; only the
                // unit set below tells them apart.
                case States.Psi0To5:
                    X = 5f;
                    Y = 0f;
                    break;
                case States.Psi0To15:
                    X = 15f;
                    Y = 0f;
                    break;
                case States.Psi0To30:
                    X = 30f;
                    Y = 0f;
                    break;
                case States.Psi0To60:
                    X = 60f;
                    Y = 0f;
                    break;
                case States.Psi0To100:
                    X = 100f;
                    Y = 0f;
                    break;
                case States.Psi0To160:
                    X = 160f;
                    Y = 0f;
                    break;
                case States.Psi0To200:
                    X = 200f;
                    Y = 0f;
                    break;
                case States.Psi0To400:
                    X = 400f;
                    Y = 0f;
                    break;
                case States.Psi0To600:
                    X = 600f;
                    Y = 0f;
                    break;
                case States.Psi0To1000:
                    X = 1000f;
                    Y = 0f;
                    break;
                case States.Psi0To1500:
                    X = 1500f;
                    Y = 0f;
                    break;
                case States.Psi0To3000:
                    X = 3000f;
                    Y = 0f;
                    break;
                case States.Psi0To6000:
                    X = 6000f;
                    Y = 0f;
                    break;
            }

            // The unit comes from the state, not from the bounds, because bar and psi spans such
            // as 0..100, 0..160 or 0..400 share the same numbers.
            Unit = IsInPsiState() ? Unit.Psi : Unit.Bar;
            // NumericLimiter takes the lower bound first, as in the constructor default of 0 and
            // 0.25; a fresh instance is assigned on every update, even when the bounds are
            // unchanged.
            ProvidedUiParameter = new NumericLimiter(Y, X);
        }

        /// <summary>
        /// WithStates&lt;States&gt; registers the enum below as the state set of Pressure_Range,
        /// the same enum the cases in UpdateLimitsAndUnit and IsInPsiState are written against.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<PressureRangeParameter>()
                .WithVariableId("Pressure_Range")
                .WithTitle("Pressure range")
                .WithStates<States>();
        }

        public enum States
        {
            /// <summary>
            /// Each Description names the span that UpdateLimitsAndUnit assigns to its member, so
            /// changing a span means changing both the text and the case.
            /// </summary>
            [Description("0..0.25 Bar")]
            Bar0To0_25 = 0,

            [Description("0..0.4 Bar")]
            Bar0To0_4 = 1,

            [Description("0..2.5 Bar")]
            Bar0To2_5 = 2,

            [Description("0..2.5 Bar (strengthened)")]
            Bar0To2_5Strengthened = 3,

            [Description("0..4 Bar")]
            Bar0To4 = 4,

            [Description("0..4 Bar (strengthened)")]
            Bar0To4Strengthened = 5,

            [Description("0..6 Bar")]
            Bar0To6 = 6,

            [Description("0..6 Bar (strengthened)")]
            Bar0To6Strengthened = 7,

            [Description("0..10 Bar")]
            Bar0To10 = 8,

            [Description("0..12 Bar")]
            Bar0To12 = 9,

            [Description("0..16 Bar")]
            Bar0To16 = 10,

            [Description("0..40 Bar")]
            Bar0To40 = 11,

            [Description("0..60 Bar")]
            Bar0To60 = 12,

            [Description("0..100 Bar")]
            Bar0To100 = 13,

            [Description("0..160 Bar")]
            Bar0To160 = 14,

            [Description("0..250 Bar")]
            Bar0To250 = 15,

            [Description("0..400 Bar")]
            Bar0To400 = 16,

            [Description("0..1 Bar")]
            Bar0To1 = 17,

            [Description("0..1.6 Bar")]
            Bar0To1_6 = 18,

            [Description("0..25 Bar")]
            Bar0To25 = 19,

            [Description("-1..1 Bar")]
            BarNeg1To1 = 100,

            [Description("-1..0 Bar")]
            BarNeg1To0 = 101,

            [Description("-1..0.6 Bar")]
            BarNeg1To0_6 = 102,

            [Description("-1..1.5 Bar")]
            BarNeg1To1_5 = 103,

            [Description("-1..3 Bar")]
            BarNeg1To3 = 104,

            [Description("-1..5 Bar")]
            BarNeg1To5 = 105,

            [Description("-1..9 Bar")]
            BarNeg1To9 = 106,

            [Description("-1..15 Bar")]
            BarNeg1To15 = 107,

            [Description("-1..24 Bar")]
            BarNeg1To24 = 108,

            [Description("-1..39 Bar")]
            BarNeg1To39 = 109,

            [Description("0..5 Psi")]
            Psi0To5 = 200,

            [Description("0..15 Psi")]
            Psi0To15 = 201,

            [Description("0..30 Psi")]
            Psi0To30 = 202,

            [Description("0..60 Psi")]
            Psi0To60 = 203,

            [Description("0..100 Psi")]
            Psi0To100 = 204,

            [Description("0..160 Psi")]
            Psi0To160 = 205,

            [Description("0..200 Psi")]
            Psi0To200 = 206,

            [Description("0..400 Psi")]
            Psi0To400 = 207,

            [Description("0..600 Psi")]
            Psi0To600 = 208,

            [Description("0..1000 Psi")]
            Psi0To1000 = 209,

            [Description("0..1500 Psi")]
            Psi0To1500 = 210,

            [Description("0..3000 Psi")]
            Psi0To3000 = 211,

            [Description("0..6000 Psi")]
            Psi0To6000 = 212,
        }
    }
}
