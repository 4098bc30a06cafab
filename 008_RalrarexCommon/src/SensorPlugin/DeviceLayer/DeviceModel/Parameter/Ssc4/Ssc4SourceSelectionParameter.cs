using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc
{
    /// <summary>
    /// Picks which switch counter feeds SSC 4, stored at sub-index 31 of
    /// "V_SSC_ProcessValueSettings".
    /// </summary>
    public class Ssc4SourceSelectionParameter : StateParameterDecoratorBase, ISsc4SourceSelectionParameter
    {
        /// <summary>
        /// Description attributes hold the display text of each choice.
        /// </summary>
        public enum States
        {
            [Description("Disabled")]
            Disabled,

            [Description("SSC 1 switch counter")]
            Ssc1SwitchCounter,

            [Description("SSC 2 switch counter")]
            Ssc2SwitchCounter,
            /// <summary>
            /// The Selrivan plugin's velocity and frequency sources.
            /// </summary>
            Velocity,
            Frequency,
            // The RR30's sources: counting on its own, or following the set point source.
            [Description("Autonomous")]
            Autonomous,
            [Description("Depends on SP source")]
            DependsOnSpSource,
            /// <summary>
            /// The OTxxx's sources: both counters (SSC 1 and SSC 2) and the SSC 3 and SSC 4 pair
            /// its switching channel group checks.
            /// </summary>
            [Description("SSC 1 and SSC 2 switch counters")]
            Both,
            Ssc3Ssc4,
            /// <summary>
            /// The Uxxx plugin's sources: the device temperature and supply voltage (UF300), the
            /// primary and secondary value of the measurement data channel (the other Uxxx).
            /// </summary>
            Temperature,
            [Description("Supply voltage")]
            SupplyVoltage,
            [Description("Primary value of MDC")]
            PrimaryValueOfMdc,
            [Description("Secondary value of MDC")]
            SecondaryValueOfMdc,
            /// <summary>
            /// The O200's distance source (numbered apart from the others).
            /// </summary>
            Distance = 100
        }

        public Ssc4SourceSelectionParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Each query checks exactly one state, so at most one of these three returns true at a
        /// time.
        /// </summary>
        public bool IsDisabled()
        {
            return IsStateActive(States.Disabled);
        }

        public bool IsSsc1SwitchCounterActive()
        {
            return IsStateActive(States.Ssc1SwitchCounter);
        }

        public bool IsSsc2SwitchCounterActive()
        {
            return IsStateActive(States.Ssc2SwitchCounter);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No WithState calls here, so the raw-value-to-state mapping is not declared in this
            // builder.
            return new StateParameterBuilder<Ssc4SourceSelectionParameter>()
                .WithVariableId("V_SSC_ProcessValueSettings")
                .WithSubIndex(31)
                .WithTitle("Source selection");
        }
    }
}
