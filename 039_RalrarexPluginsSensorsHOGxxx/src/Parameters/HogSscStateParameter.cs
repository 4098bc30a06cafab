using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    /// <summary>
    ///     A specific SSC state parameter for HOG devices that extends the capabilities of the base long parameter.
    /// </summary>
    public class HogSscStateParameter : LongParameterDecoratorBase, IHogSscStateParameter
    {
        /// <summary>
        ///     Defines the possible states of the SSC state parameter.
        ///     See the HOG datasheet for further information.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// The standstill monitor state.
            /// </summary>
            [Description("Standstill monitor")]
            Standstill = 0,

            /// <summary>
            /// The direction monitor state.
            /// </summary>
            [Description("Direction monitor")]
            Direction = 1,

            /// <summary>
            /// The speed monitor A state.
            /// </summary>
            [Description("Speed monitor A")]
            Speed1 = 2,

            /// <summary>
            /// The speed monitor B state.
            /// </summary>
            [Description("Speed monitor B")]
            Speed2 = 3,

            /// <summary>
            /// The speed monitor C state.
            /// </summary>
            [Description("Speed monitor C")]
            Speed3 = 4,

            /// <summary>
            /// The events state.
            /// </summary>
            [Description("Events")]
            Events = 5,

            /// <summary>
            /// The test mode state.
            /// </summary>
            [Description("Test mode")]
            TestMode = 6,

            /// <summary>
            /// The not configured state.
            /// </summary>
            [Description("Not configured")]
            NotConfigured = 0xFF,
        }

        /// <inheritdoc cref="HogSscStateParameter" />
        public HogSscStateParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <inheritdoc />
        public bool IsEventsActive()
        {
            // The Events member maps to the raw value 5. Renumbering the enum would change which
            // device value this check matches.
            return IsStateActive(States.Events);
        }

        /// <inheritdoc />
        public bool IsTestModeActive()
        {
            // Checks for TestMode, which is raw value 6 in the States enum.
            return IsStateActive(States.TestMode);
        }

        /// <inheritdoc />
        public bool IsNotConfigured()
        {
            // NotConfigured is 0xFF (255), not the next value after TestMode. Any new state must
            // not reuse 255, or this check would also match it.
            return IsStateActive(States.NotConfigured);
        }

        /// <inheritdoc />
        /// <remarks>
        /// HOG sensors use the permanent device state, so we never have a temporarily disabled sensor.
        /// </remarks>
        public bool IsDisabled()
        {
            // This is a constant answer. It never reads the parameter value, so no state in the
            // enum can make it return true.
            return false;
        }

        /// <inheritdoc />
        public bool IsSsc1SwitchCounterActive()
        {
            // Speed1 is the enum member described as "Speed monitor A", with raw value 2.
            return IsStateActive(States.Speed1);
        }

        /// <inheritdoc />
        public bool IsSsc2SwitchCounterActive()
        {
            // Speed2 is the enum member described as "Speed monitor B", with raw value 3.
            return IsStateActive(States.Speed2);
        }

        /// <inheritdoc />
        public bool IsPositionActive()
        {
            return IsStateActive(States.Direction);
        }

        /// <inheritdoc />
        public bool IsSpeedActive()
        {
            return IsStateActive(States.Standstill);
        }

        /// <inheritdoc />
        public bool IsSsc3SwitchCounterActive()
        {
            // Speed3 is the enum member described as "Speed monitor C", with raw value 4.
            return IsStateActive(States.Speed3);
        }
    }
}
