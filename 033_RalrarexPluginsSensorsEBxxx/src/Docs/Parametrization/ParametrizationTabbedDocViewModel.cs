/*
 * Tabbed document view model for EBxxx device models, titled from DocTitles.Parametrization with
 * sort key 1; the parametrization sub-docs test for this type as their parent.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization
{
    public class ParametrizationTabbedDocViewModel
        : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Attaches to the same DevicePage items as the Monitoring doc.
            return item is Pages.DevicePage;
        }
    }
}
