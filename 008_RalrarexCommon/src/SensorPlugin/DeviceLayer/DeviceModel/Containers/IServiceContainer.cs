/*
 * Type-keyed access to services. GetService returns one and HasService tests for presence.
 * AttachService returns a builder for T rather than the service.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IServiceContainer
{
    T GetService<T>() where T : IDeviceService;
    bool HasService<T>() where T : IDeviceService;
    IDeviceServiceBuilder AttachService<T>() where T : IDeviceService;
}
