using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    /// <summary>
    /// Shared states for hysteresis alignment. Derived classes supply the device-value mapping.
    /// </summary>
    public abstract class SscHysteresisAlignmentModeParameterBase : LongParameterDecoratorBase, ISscHysteresisAlignmentModeParameter
    {
        public enum States
        {
            [Description("Left aligned")]
            LeftAligned = 0,

            [Description("Right aligned")]
            RightAligned = 1,

            [Description("Center aligned")]
            CenterAligned = 2,

            None = 3,
            /// <summary>
            /// The Selrivan plugin's hysteresis of no width.
            /// </summary>
            [Description("No width")]
            NoWidth,

            // The alignments the ultrasonic sensors (Uxxx) name: equidistant, or on set point 1,
            // set point 2 or both.
            Equidistant,
            [Description("SP 1")]
            SP1,
            [Description("SP 2")]
            SP2,
            [Description("SP 1 and SP 2")]
            SP1AndSP2
        }

        protected SscHysteresisAlignmentModeParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
