/*
 * Gives every long-valued polarity parameter one key interface and one shared set of state names,
 * so a plugin can reach any subclass through that single key. The class has no builder and only a
 * protected constructor, so it is used only through derived classes. Those classes pass the
 * wrapped long parameter straight to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc
{
    /// <summary>
    /// Shared polarity states for the long-valued polarity parameters. Derived classes decide
    /// which device values map to which of these states.
    /// </summary>
    public abstract class PolarityParameterBase : LongParameterDecoratorBase, IPolarityParameter
    {
        /// <summary>
        /// Every state the polarity parameters of the sensor plugins name.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// Members take implicit values from 0 in declaration order, so inserting a member
            /// anywhere but the end changes the number of every member after it.
            /// </summary>
            ActiveHigh,
            ActiveLow,
            NormallyOpen,
            NormallyClosed,
            Normal,
            Inverted,
            AN,
            AP,
            Active,
            ActiveHighNo,
            ActiveLowNo,
            ActiveReverse,
            AlarmOff,
            AlarmOn,
            DistancesBetweenSetPointsAreLargerNo,
            DistancesBetweenSetPointsAreSmallerNc,
            Ewb,
            FallingUpperValueHighRisingLowerValueLow,
            High,
            HighActive,
            InsideWindow,
            Inverse,
            IsNegative,
            IsPositive,
            LargerThanBand,
            Low,
            LowActive,
            NC,
            NO,
            Negative,
            NegativeInverse,
            NegativeLogic,
            NegativeNormal,
            NegativeStdDef,
            /// <summary>
            /// Near-duplicate names such as NormallyClosed, NormallyClose and NormallyClosedNc are
            /// separate members and never compare equal.
            /// </summary>
            NormallyClose,
            NormallyClosedNc,
            NormallyOff,
            NormallyOn,
            NormallyOpenNo,
            Out0NotOut1,
            Out1IsClosingAndOut2IsOpening,
            Out1IsOpeningAndOut2IsClosing,
            Out1NotOut0,
            OuterInner,
            OutsideWindow,
            Ow,
            Polarity0,
            Polarity1,
            Positive,
            PositiveInverse,
            PositiveLogic,
            PositiveNormal,
            PositiveStdDef,
            PullPush,
            Push,
            PushPull,
            RisingUpperValueHighFallingLowerValueLow,
            SafeOutsideWindow,
            SafeWithinWindow,
            SinkMwArm,
            SmallerThanBand,
            Standard,
            System1,
            System2,
            VN,
            WarnOutsideWindow,
            WarnWithinWindow,
            WindowInner,
            WindowOuter,
            /// <summary>
            /// The window polarities of the Selrivan plugin.
            /// </summary>
            Window,
            /// <summary>
            /// As the last member, WindowReversed is where new states can follow without
            /// renumbering any existing member.
            /// </summary>
            WindowReversed
        }

        /// <summary>
        /// Protected, so only subclasses can construct it; the wrapped parameter is handed to the
        /// decorator base unchanged.
        /// </summary>
        protected PolarityParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
