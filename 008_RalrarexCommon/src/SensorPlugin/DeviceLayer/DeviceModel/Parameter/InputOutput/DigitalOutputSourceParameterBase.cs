/*
 * Holds the source enum shared by the per-output source parameters and adds checks that ask the
 * decorator base whether a given member is the current state. It implements
 * IDigitalOutputSourceParameter from the Output2 namespace, so the output 1 and output 2 source
 * parameters share that interface through this base.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital
{
    public abstract class DigitalOutputSourceParameterBase : LongParameterDecoratorBase, Output2.IDigitalOutputSourceParameter
    {
        /// <summary>
        /// Values run explicitly from 0 to 32 with no gaps, so each member's number stays fixed
        /// whatever its position in the list.
        /// </summary>
        public enum States
        {
            [Description("SSC 1 state")]
            Ssc1 = 0,
            [Description("SSC 2 state")]
            Ssc2 = 1,
            [Description("SSC 3 state")]
            Ssc3 = 2,
            [Description("SSC 4 state")]
            Ssc4 = 3,
            [Description("Switch state")]
            SwitchState = 4,
            Alarm = 5,
            Out1 = 6,
            Stability = 7,
            None = 8,
            Quality = 9,
            ProcessDataComm = 10,
            DataValid = 11,
            DigitalInput = 12,
            [Description("Distance outside SSW or window")]
            DistanceOutsideSSWOrWindow = 13,
            [Description("Distance within SSP or window")]
            DistanceWithinSSPOrWindow = 14,
            ExtendedScaling = 15,
            MultiMode = 16,
            Off = 17,
            Out0 = 18,
            SensingOutput = 19,
            Source = 20,
            StaticSetPoints = 21,
            SwitchingOutput1 = 22,
            TeachingOne = 23,
            TeachingTwo = 24,
            TemperatureWarn = 25,
            HardwareError = 26,
            OffDelay = 27,
            OnDelay = 28,
            [Description("SSC 2 or external teach")]
            Ssc2orTeachExtern = 29,
            Static1Point = 30,
            SwitchingPoint = 31,
            Sc = 32,
        }

        protected DigitalOutputSourceParameterBase(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only seven members have a dedicated check here: Ssc1 to Ssc4, Alarm, Quality and None.
        /// Every other member has no shortcut in this class.
        /// </summary>
        public bool IsSsc1Active() => IsStateActive(States.Ssc1);

        public bool IsSsc2Active() => IsStateActive(States.Ssc2);
        public bool IsSsc3Active() => IsStateActive(States.Ssc3);
        public bool IsSsc4Active() => IsStateActive(States.Ssc4);
        public bool IsAlarmActive() => IsStateActive(States.Alarm);
        public bool IsQualityActive() => IsStateActive(States.Quality);
        /// <summary>
        /// Checks the None member (value 8), not an empty or unset value.
        /// </summary>
        public bool IsNoneActive() => IsStateActive(States.None);
    }
}
