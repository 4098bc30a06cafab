/*
 * Builds a titled device model property from an Autofac component context and tells whether it
 * builds a given subtype.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

public interface IDeviceModelPropertyBuilder<TProperty> : IHaveTitle
{
    TProperty Build(IComponentContext componentContext);

    bool IsBuilderOf<T>() where T : TProperty;
}
