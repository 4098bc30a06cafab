using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
    /// <summary>
    /// Enables a monitoring and chooses the output bit its result is mapped to; a builder maps
    /// each state to its raw device value.
    /// </summary>
    public abstract class MonitoringEnableParameterBase : LongParameterDecoratorBase
    {
        protected MonitoringEnableParameterBase(LongParameter parameter) : base(parameter)
        {
        }

        public enum States
        {
            [Description("Disabled")]
            Disabled,

            [Description("Map to Q bit")]
            MapToQBit,

            [Description("Map to AL bit")]
            MapToALBit,

            [Description("Map to CM bit")]
            MapToCMBit
        }
    }
}
