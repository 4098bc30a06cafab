using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    /// <summary>
    /// Shared logic states. The subclass builders map device values 1 and 2 onto these members,
    /// each in its own order.
    /// </summary>
    public abstract class DigitalOutputLogicParameterBase : LongParameterDecoratorBase
    {
        public enum States
        {
            Normal = 0,
            Inverted = 1,
        }

        protected DigitalOutputLogicParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
