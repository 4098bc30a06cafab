/*
 * Shows the electrical-interface document inside the parametrization tab. It reuses all of its
 * content from ElectricalInterfaceDocViewModelBase and only sets its sort position and which tab
 * hosts it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Parametrization.SubDocs;

public sealed class ElectricalInterfaceParametrizationDocViewModel : ElectricalInterfaceDocViewModelBase
{
    public ElectricalInterfaceParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartFactory,
        IHelpTipServiceAllocator helpTipServiceAllocator,
        IChartConfigurationManager chartConfigManager)
        : base(deviceModelManager, chartFactory, helpTipServiceAllocator, chartConfigManager)
    { }

    /// <summary>
    /// Fixed at 2, while the single-switch document in this folder returns 4, which sets their
    /// order relative to each other.
    /// </summary>
    public override int SortingIndex
    {
        get { return 2; }
    }

    /// <summary>
    /// Matches on type alone, so any ParametrizationTabbedDocViewModel instance can host this
    /// document whatever sensor model it shows.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }
}
