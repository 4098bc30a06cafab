using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Docs;

/// <summary>
/// Represents the view model for the Parametrization Document.
/// This class is responsible for managing the state and behavior of the <see cref="DevExpress.Xpf.Docking.DocumentPanel" /> containing sensor parametrization inteface.
/// </summary>
public class ParametrizationDocViewModel : DocViewModelBase
{
    /// <summary>
    /// Only passes dependencies to the base; index 1 puts this view after the monitoring view's 0
    /// in document order.
    /// </summary>
    public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) { }

    /// <inheritdoc />
    public override string DisplayName => DocTitles.Parametrization;

    /// <inheritdoc />
    public override int SortingIndex => 1;
}
