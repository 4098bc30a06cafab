/*
 * Defines the Condition Monitoring tab shown on a device page. The tab is offered only when the
 * page's model is an IO-Link sensor whose device model carries a condition-monitoring addition. It
 * sorts at index 2 among its siblings, and sub-docs such as the device-temperature doc nest under
 * it.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;
using Ralrarex.Plugins.Sensors.EBxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.ConditionMonitoring;

public sealed class CmTabbedDocViewModel : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>, IDependOnItemAndModel
{
    public CmTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.ConditionMonitoring;
    }

    public override int SortingIndex => 2;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        return item is DevicePage && itemModel is IIoLinkSensor ioLinkSensor && GetDeviceModelFor(ioLinkSensor)?.HasAddition<IConditionMonitoringAddition>() == true;
    }
}
