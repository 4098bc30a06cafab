/*
 * Input/output document for the parametrization tab that adds no charts or parameters of its own.
 * It passes the three services to InputOutputDocViewModelBase and only sets its sort position and
 * which tabbed document it attaches to.
 */
namespace Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization.SubDocs;

using System.Windows.Controls;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

public sealed class InputOutputDocViewModel : InputOutputDocViewModelBase
{
    public InputOutputDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
    }

    /// <summary>
    /// Sort position 3 among the documents on the tab.
    /// </summary>
    public override int SortingIndex => 3;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Any other item, including the monitoring tabbed document, is rejected.
        return item is ParametrizationTabbedDocViewModel;
    }
}
