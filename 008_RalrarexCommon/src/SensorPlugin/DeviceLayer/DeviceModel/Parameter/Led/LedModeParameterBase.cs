using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led
{
    /// <summary>
    /// Shares one States enum across all LED mode parameters, and each subclass picks the subset of
    /// states and the raw codes that its LED supports.
    /// </summary>
    public class LedModeParameterBase : StateParameterDecoratorBase
    {
        public LedModeParameterBase(StateParameter parameter) : base(parameter)
        {
        }

        public enum States
        {
            On,

            Off,

            Inverted,
            /// <summary>
            /// The red LED mode of the Selrivan plugin.
            /// </summary>
            [Description("Red flash when input deactivated")]
            RedFlashWhenInputDeactivated,
            // The LED following output 2 (Uxxx).
            Output2,
            // The red LED modes of the OTxxx: power, switching state, and 24 V output overcurrent.
            PowerSignal,
            SsIndication,
            Ssc24vOutput89mAOverCurrent
        }
    }
}
