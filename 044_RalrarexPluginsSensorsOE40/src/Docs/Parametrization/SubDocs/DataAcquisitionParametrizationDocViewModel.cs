/*
 * Parametrization-only variant of the data acquisition document. Its constructor passes the
 * services straight to DataAcquisitionDocViewModelBase.
 */
namespace Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization.SubDocs;

using System.Windows.Controls;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
{
    public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
    }

    /// <summary>
    /// Sorts at 1 instead of the base's 0.
    /// </summary>
    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Only the parametrization tab matches, whatever IsMonitoringDoc says, so the base's
        // monitoring branch never applies to this class.
        return item is ParametrizationTabbedDocViewModel;
    }
}
