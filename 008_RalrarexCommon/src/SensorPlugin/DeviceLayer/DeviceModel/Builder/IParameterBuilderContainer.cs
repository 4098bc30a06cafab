/*
 * Lets callers fetch the builder for a parameter type T, where T must implement IDeviceParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface IParameterBuilderContainer
    {
        IDeviceParameterBuilder GetParameterBuilder<T>() where T : IDeviceParameter;
}
}
