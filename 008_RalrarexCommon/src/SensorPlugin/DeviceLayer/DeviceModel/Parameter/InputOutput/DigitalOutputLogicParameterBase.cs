using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    /// <summary>
    /// Shared logic states. The subclass builders map device values 1 and 2 onto these members,
    /// each in its own order.
    /// </summary>
    public abstract class DigitalOutputLogicParameterBase : StateParameterDecoratorBase
    {
        public enum States
        {
            Normal = 0,
            Inverted = 1,
        }

        protected DigitalOutputLogicParameterBase(StateParameter parameter) : base(parameter)
        {
        }
    }
}
