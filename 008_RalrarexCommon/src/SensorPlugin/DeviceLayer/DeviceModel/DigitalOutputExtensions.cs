using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    /// <summary>
    /// The digital outputs a device model offers, given by their parameters: a model has a second
    /// digital output when it holds any of its circuit, source or logic parameters.
    /// </summary>
    public static class DigitalOutputExtensions
    {
        public static bool HasDigitalOutput2(this IDeviceModel deviceModel)
        {
            return deviceModel.HasParameter<IDigitalOutput2CircuitParameter>()
                   || deviceModel.HasParameter<IDigitalOutput2SourceParameter>()
                   || deviceModel.HasParameter<IDigitalOutput2LogicParameter>();
        }
    }
}
