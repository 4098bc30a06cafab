/*
 * Defines the input/output tab inside the monitoring tab, sorted at index 4. It appears only for
 * an IO-Link sensor whose device model has the output A/B addition, and the OutputA, OutputB and
 * OutputS monitoring sub-docs attach to it.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput;

public sealed class OutputABMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>, IDependOnItemAndModel
{
    public OutputABMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.InputOutput;
    }

    public override int SortingIndex => 4;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // The type checks run first, so the device model is looked up only for an IO-Link sensor
        // under the monitoring tab.
        return itemModel is IIoLinkSensor ioLinkSensor
               && item is MonitoringTabbedDocViewModel
               && GetDeviceModelFor(ioLinkSensor).HasAddition<OutputABAddition>();
    }
}
