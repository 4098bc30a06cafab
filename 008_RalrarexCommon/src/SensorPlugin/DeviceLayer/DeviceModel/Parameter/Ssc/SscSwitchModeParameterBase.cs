using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    /// <summary>
    /// Shared switch-mode states, plus helpers that group them by how many setpoints each mode
    /// uses.
    /// </summary>
    public abstract class SscSwitchModeParameterBase : LongParameterDecoratorBase, ISscSwitchModeParameter
    {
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

            /// <summary>
            /// The name the switching channel group gives <see cref="SinglePoint"/>.
            /// </summary>
            [Description("Single point")]
            OneSwitchingPoint = SinglePoint,

            /// <summary>
            /// The name the switching channel group gives <see cref="Window"/>.
            /// </summary>
            [Description("Window")]
            SwitchingWindow = Window,

            /// <summary>
            /// The name a plugin gives <see cref="Disabled"/> (the channel switched off).
            /// </summary>
            Off = Disabled
        }

        /// <summary>
        /// Window and TwoPoint use two setpoints. Add any new two-point mode here as well.
        /// </summary>
        public IEnumerable<System.Enum> GetStatesWhereTwoPointsAreSupported()
        {
            return new List<System.Enum>
            {
                States.Window,
                States.TwoPoint
            };
        }

        public IEnumerable<System.Enum> GetStatesWhereOnlyOnePointIsSupported()
        {
            return new List<System.Enum>
            {
                States.SinglePoint
            };
        }

        /// <summary>
        /// Returns every enum member except Disabled, in enum order, so a mode added to States
        /// appears here automatically.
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

        public bool IsDisabled()
        {
            return IsStateActive(States.Disabled);
        }

        public bool IsActive()
        {
            return !IsDisabled();
        }

        protected SscSwitchModeParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
