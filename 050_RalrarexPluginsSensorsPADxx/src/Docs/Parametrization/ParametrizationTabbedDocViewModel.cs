/*
 * Top-level tabbed parametrization document for PADxx devices, placed under DevicePage with
 * sorting index 1, after the monitoring tab's 0. Measurement documents with IsMonitoringDoc false
 * and the parametrization sub-documents associate with this type.
 */
using Ralrarex.Common.Attributes;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PADxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Parametrization
{
    [RalrarexItemKey(DocAwareIds.ParametrizationTabbedDoc)]
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<PADxxDeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Parametrization;

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
    }
}
