/*
 * Top-level tabbed monitoring document for PADxx devices, placed under DevicePage with sorting
 * index 0 against the parametrization tab's 1. Documents whose IsAssociatedWithItem accepts this
 * type, such as monitoring measurement docs and the switches tab, are placed inside it.
 */
using Ralrarex.Common.Attributes;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PADxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Monitoring
{
    [RalrarexItemKey(DocAwareIds.MonitoringTabbedDoc)]
    public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<PADxxDeviceModelBase>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Monitoring;

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
    }
}
