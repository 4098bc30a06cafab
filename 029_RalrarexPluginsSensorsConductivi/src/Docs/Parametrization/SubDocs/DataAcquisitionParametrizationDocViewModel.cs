/*
 * Defines the data acquisition parametrization sub-doc. It uses the same ChartDocViewModelBase as
 * the calibration doc rather than the monitoring chart base, and it attaches under the
 * parametrization tab container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;

public class DataAcquisitionParametrizationDocViewModel : ChartDocViewModelBase
{
    public DataAcquisitionParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory
    ) : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.DataAcquisition;
    }

    /// <summary>
    /// Index 0 is the lowest of the parametrization sub-doc indices 0, 10, 20, 30 and 40.
    /// </summary>
    public override int SortingIndex => 0;


    /// <summary>
    /// Matches only the parametrization container; null or any other item gives false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }
}
