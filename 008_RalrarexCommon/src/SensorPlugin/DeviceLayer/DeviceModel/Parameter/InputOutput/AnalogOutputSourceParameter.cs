/*
 * Exposes the analog output's source selection as a state parameter. The enum lists what the
 * output can follow, and each Is...Active method asks the decorator base whether one member is the
 * current state. GetBuilder names the device variable and sub-index. Callers build it from an
 * existing StateParameter. Unlike the long parameters in this folder, this builder registers no
 * DeviceState pairs.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputSourceParameter : StateParameterDecoratorBase, IAnalogOutputSourceParameter
    {
        /// <summary>
        /// Each member has a Title for short display text and a Description in sentence case. The
        /// numbers 0 to 6 are explicit, so reordering the members does not change their values.
        /// </summary>
        public enum States
        {
            [Title("Process Value"), Description("Process value")]
            ProcessValue = 0,
            [Title("Min. Process Value"), Description("Min. process value")]
            MinProcessValue = 1,
            [Title("Max. Process Value"), Description("Max. process value")]
            MaxProcessValue = 2,
            [Title("Peak-Peak Process Value"), Description("Peak-Peak process value")]
            PeakPeakProcessValue = 3,
            [Title("S&H Process Value"), Description("S&H process value")]
            SampleAndHoldProcessValue = 4,
            [Title("S&H Delta Process Value"), Description("S&H delta process value")]
            SampleAndHoldDeltaProcessValue = 5,
            [Title("Off (Analog Output Alarm)"), Description("Off (analog output alarm)")]
            Off = 6,
        }

        public bool IsProcessValueActive() => IsStateActive(States.ProcessValue);

        public bool IsMinProcessValueActive() => IsStateActive(States.MinProcessValue);

        public bool IsMaxProcessValueActive() => IsStateActive(States.MaxProcessValue);

        public bool IsPeakPeakProcessValueActive() => IsStateActive(States.PeakPeakProcessValue);

        public bool IsSampleAndHoldProcessValueActive() => IsStateActive(States.SampleAndHoldProcessValue);

        public bool IsSampleAndHoldDeltaProcessValueActive() => IsStateActive(States.SampleAndHoldDeltaProcessValue);

        /// <summary>
        /// Although named for the output being inactive, this checks the Off member (value 6), not
        /// a separate flag.
        /// </summary>
        public bool IsInactive() => IsStateActive(States.Off);

        public AnalogOutputSourceParameter(StateParameter parameter) : base(parameter)
        {
        }
     
        public static IDeviceParameterBuilder GetBuilder() => new StateParameterBuilder<AnalogOutputSourceParameter>()
                                                                   .WithVariableId("V_AnalogOutputSettings")
                                                                   .WithSubIndex(1)
                                                                   .WithTitle("Source");
    }
}
