using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    /// <summary>
    /// Wraps the on/off state of the response delay. The device-value mapping comes from elsewhere.
    /// </summary>
    public class SscResponseDelayEnabledParameterBase : StateParameterDecoratorBase, ISscResponseDelayEnabledParameter
    {
        public enum States
        {
            Enabled = 0,

            Disabled = 1
        }
        
        public SscResponseDelayEnabledParameterBase(StateParameter parameter) : base(parameter)
        {
        }
    }
}
