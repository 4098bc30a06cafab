/*
 * Gives every PLPxx group view model one shared base, which fixes the base group's device model
 * type to PLPxxDeviceModelBase and passes the device model manager straight through.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups;

public abstract class PLPxxGroupViewModelBase(IDeviceModelManager deviceModelManager) : DeviceGroupBaseViewModel<PLPxxDeviceModelBase>(deviceModelManager)
{
}
