/*
 * Attaches a builder for the service type given as T and returns it so its settings can be filled
 * in.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IServiceBuilderContainer
{
    IDeviceServiceBuilder AttachServiceBuilderForType<T>() where T : IDeviceService;
}
