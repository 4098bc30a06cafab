/*
 * Tabbed container titled Switches inside ParametrizationTabbedDocViewModel with sorting index 0.
 * It mirrors the monitoring-side switches tab for the parametrization branch and adds no
 * components of its own.
 */
using Ralrarex.Common.Attributes;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Parametrization.SubDocs.Switches
{
    [RalrarexItemKey(DocAwareIds.SwitchesParametrizationTabbedDoc)]
    public class SwitchesParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<PADxxDeviceModelBase>
    {
        public SwitchesParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Switches;

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
    }
}
