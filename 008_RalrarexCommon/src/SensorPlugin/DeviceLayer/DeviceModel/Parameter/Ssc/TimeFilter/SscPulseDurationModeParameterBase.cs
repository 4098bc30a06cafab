/*
 * Abstract base that names the three pulse duration modes and passes its LongParameter on to
 * LongParameterDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter
{
    public abstract class SscPulseDurationModeParameterBase : LongParameterDecoratorBase, ISscPulseDurationModeParameter
    {
        /// <summary>
        /// The enum numbers 0 to 2 are not device values; the Ssc3 and Ssc4 builders map raw 1 to 3
        /// onto them.
        /// </summary>
        public enum States
        {
            [Description("Both pulses")]
            BothPulses = 0,

            [Description("Positive pulse")]
            PositivePulse = 1,

            [Description("Negative pulse")]
            NegativePulse = 2
        }

        protected SscPulseDurationModeParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
