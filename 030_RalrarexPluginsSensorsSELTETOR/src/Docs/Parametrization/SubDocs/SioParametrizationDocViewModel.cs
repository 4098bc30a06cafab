/*
 * Parametrization variant of the SIO document, titled Input/Output and placed under the
 * parametrization tabbed document. It does not set IsMonitoringDoc and has no device access
 * restriction.
 */
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;

public sealed class SioParametrizationDocViewModel : SioDocViewModelBase {
    public SioParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory) {
        DisplayName = DocTitles.InputOutput;
    }


    /// <summary>
    /// Same index as AnalogOutputParametrizationDocViewModel under this parent.
    /// </summary>
    public override int SortingIndex => 3;


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is ParametrizationTabbedDocViewModel;
}
