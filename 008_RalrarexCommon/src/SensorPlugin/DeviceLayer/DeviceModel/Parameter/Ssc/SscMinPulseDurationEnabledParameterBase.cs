using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    /// <summary>
    /// Wraps the on/off state of the minimum pulse duration filter. The device-value mapping comes
    /// from elsewhere.
    /// </summary>
    public class SscMinPulseDurationEnabledParameterBase : StateParameterDecoratorBase, ISscMinPulseDurationEnabledParameter
    {
        public enum States
        {
            Enabled = 0,

            Disabled = 1
        }

        public SscMinPulseDurationEnabledParameterBase(StateParameter parameter) : base(parameter)
        {
        }
    }
}
