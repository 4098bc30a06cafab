/*
 * Output tab nested inside the Parametrization tab, mirroring the monitoring Output tab. It
 * attaches only to a ParametrizationTabbedDocViewModel parent and sorts at index 2 among that
 * parent's sub-documents.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Parametrization.SubDocs.Output
{
    public class OutputParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<IPF20xDeviceModel>
    {
        public OutputParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Output;
        }

        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
