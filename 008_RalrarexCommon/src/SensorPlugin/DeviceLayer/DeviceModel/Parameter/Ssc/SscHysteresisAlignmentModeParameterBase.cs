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
            NoWidth
        }

        protected SscHysteresisAlignmentModeParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
