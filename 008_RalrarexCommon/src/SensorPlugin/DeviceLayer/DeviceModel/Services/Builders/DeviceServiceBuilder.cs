using Autofac;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

/// <summary>
/// Services take their dependencies from the container, so the service type (or the interface it
/// is registered as) is resolved there; the builder's title is given to it.
/// </summary>
public class DeviceServiceBuilder<TBuilderOf> : IDeviceServiceBuilder
    where TBuilderOf : IDeviceService
{
    public string Title { get; set; }

    public string TitleToolTip { get; set; }

    public IDeviceService Build(IComponentContext componentContext)
    {
        var service = componentContext.Resolve<TBuilderOf>();
        service.Title = Title;
        service.TitleToolTip = TitleToolTip;
        return service;
    }

    public bool IsBuilderOf<T>() where T : IDeviceService
    {
        return typeof(T) == typeof(TBuilderOf);
    }
}
