/*
 * Input/output chart doc under the parametrization tab. Among the docs here, it is the only one
 * that overrides AnalogOutputChartEnabled to true, and like the other parametrization chart doc it
 * keeps IsMonitoring unchanged.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.PLPxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs
{
    public class InputOutputParametrizationDocViewModel : ChartDocViewModelBase
    {
        public InputOutputParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.InputOutput;
        }

        public override int SortingIndex => 20;

        protected override bool AnalogOutputChartEnabled => true;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Returns true only for the parametrization tab, so this doc does not associate with
            // the monitoring tab.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
