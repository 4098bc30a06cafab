/*
 * Shared base for state parameters that select an SIO function. The States enum lists four
 * functions marked DI and five marked DO, and the four Is…Active helpers ask the base's
 * IsStateActive about the DI ones. Subclasses pass their StateParameter through the protected
 * constructor. No device values are attached to the members in this class.
 */
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.Sios
{
    public abstract class SioFunctionSelectionParameterBase : StateParameterDecoratorBase, ISioFunctionSelectionParameter
    {
        public bool IsSsc1Active()
        {
            return IsStateActive(States.Ssc1);
        }

        public bool IsSsc2Active()
        {
            return IsStateActive(States.Ssc2);
        }

        public bool IsQualityBitActive()
        {
            return IsStateActive(States.QualityBit);
        }

        public bool IsAlarmBitActive()
        {
            return IsStateActive(States.AlarmBit);
        }

        protected SioFunctionSelectionParameterBase(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Members get the implicit values 0 to 8 in declaration order. The DI or DO tag in each
        /// Description is the only place that marks a function's direction.
        /// </summary>
        public enum States
        {
            [Description("SSC 1 (DI)")]
            Ssc1,
            [Description("SSC 2 (DI)")]
            Ssc2,
            [Description("Quality bit (DI)")]
            QualityBit,
            [Description("Alarm bit (DI)")]
            AlarmBit,
            [Description("Inactive (DO)")]
            Inactive,
            [Description("Teach-In offset/tare (DO)")]
            TeachInOffsetTare,
            [Description("Memory reset (DO)")]
            MemoryReset,
            [Description("Sample & hold (DO)")]
            SampleAndHold,
            [Description("Teach-In sensitivity (DO)")]
            TeachInSensitivity,
        }
    }
}
