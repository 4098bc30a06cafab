/*
 * Defines the input/output parametrization sub-doc, a chart doc on ChartDocViewModelBase that
 * takes the device model manager and chart area factory and attaches under the parametrization tab
 * container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;

public class InputOutputParametrizationDocViewModel : ChartDocViewModelBase
{
    public InputOutputParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory
    ) : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.InputOutput;
    }

    /// <summary>
    /// Index 20 falls between the switching signal channels tab (10) and the local user interface
    /// doc (30).
    /// </summary>
    public override int SortingIndex => 20;


    /// <summary>
    /// Matches only the parametrization container; null or any other item gives false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }
}
