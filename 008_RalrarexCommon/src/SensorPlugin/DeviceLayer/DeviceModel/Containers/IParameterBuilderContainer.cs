/*
 * Attaches a builder for the parameter type given as T and returns it so its settings can be
 * filled in.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IParameterBuilderContainer
{
    IDeviceParameterBuilder AttachParameterBuilderForType<T>() where T : IDeviceParameter;
}
