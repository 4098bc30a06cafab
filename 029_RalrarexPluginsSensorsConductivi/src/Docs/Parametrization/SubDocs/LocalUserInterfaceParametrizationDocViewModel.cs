/*
 * Defines the local user interface parametrization sub-doc, a chart doc on ChartDocViewModelBase
 * that takes the device model manager and chart area factory and attaches under the
 * parametrization tab container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;

public class LocalUserInterfaceParametrizationDocViewModel : ChartDocViewModelBase
{
    public LocalUserInterfaceParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory
    ) : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.LocalUserInterface;
    }

    /// <summary>
    /// Index 30 falls between the input/output doc (20) and the save-and-restore doc (40).
    /// </summary>
    public override int SortingIndex => 30;


    /// <summary>
    /// Matches only the parametrization container; null or any other item gives false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }
}
