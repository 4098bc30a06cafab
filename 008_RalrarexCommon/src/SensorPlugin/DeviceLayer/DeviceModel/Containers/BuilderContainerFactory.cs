using Autofac;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

/// <summary>
/// Gives every device model its own <see cref="BuilderContainer"/>; builders that need services
/// (notifying commands, device services) resolve them from the program's component context.
/// </summary>
public class BuilderContainerFactory : IBuilderContainerFactory
{
    private readonly IComponentContext _componentContext;

    public BuilderContainerFactory(IComponentContext componentContext)
    {
        _componentContext = componentContext;
    }

    public IBuilderContainer Create() => new BuilderContainer(_componentContext);
}
