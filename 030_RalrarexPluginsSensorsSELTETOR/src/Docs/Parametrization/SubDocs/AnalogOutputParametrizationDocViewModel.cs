/*
 * Parametrization variant of the analog output document, titled Input/Output and placed under the
 * parametrization tabbed document. Unlike the monitoring variant, it neither sets IsMonitoringDoc
 * nor restricts device access.
 */
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;

public sealed class AnalogOutputParametrizationDocViewModel : AnalogOutputDocViewModelBase {
    public AnalogOutputParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory) {
        DisplayName = DocTitles.InputOutput;
    }


    /// <summary>
    /// Shares index 3 with SioParametrizationDocViewModel under the same parent tab.
    /// </summary>
    public override int SortingIndex => 3;


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is ParametrizationTabbedDocViewModel;
}
