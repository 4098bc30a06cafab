/*
 * Tabbed document base that keeps the device model manager and resolves an IO-Link sensor's model
 * as TDeviceModel, returning null when the model has another type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public abstract class TabbedDeviceDocViewModelBase<TDeviceModel> : TabbedDocViewModelBase where TDeviceModel : class, IDeviceModel
{
    private readonly IDeviceModelManager _deviceModelManager;

    protected TabbedDeviceDocViewModelBase(IDeviceModelManager deviceModelManager)
    {
        _deviceModelManager = deviceModelManager;
    }

    protected TDeviceModel GetDeviceModelFor(IIoLinkSensor sensor)
    {
        return _deviceModelManager.GetDeviceModelFor(sensor) as TDeviceModel;
    }
}
