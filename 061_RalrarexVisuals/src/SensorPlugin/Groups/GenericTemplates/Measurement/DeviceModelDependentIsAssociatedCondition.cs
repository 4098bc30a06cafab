/*
 * Wraps a caller-supplied predicate over an item, a document and a device model as a named object,
 * so a group can receive it as a constructor option and later ask IsAssociatedWith, which just
 * forwards its three arguments to that delegate.
 */
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

public class DeviceModelDependentIsAssociatedCondition
{
    private readonly Func<IItemModelContainer, IDocViewModel, IDeviceModel, bool> _func;

    public DeviceModelDependentIsAssociatedCondition(Func<IItemModelContainer, IDocViewModel, IDeviceModel, bool> func)
    {
        _func = func;
    }

    public bool IsAssociatedWith(IItemModelContainer item, IDocViewModel doc, IDeviceModel deviceModel)
    {
        return _func(item, doc, deviceModel);
    }
}
