using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Parametrization.SubDocs;

/// <summary>
/// Represents an ssc document that is included in the parametrization tabs.
/// </summary>
public sealed class SscParametrizationDocViewModel : SscDocViewModelBase
{
    /// <inheritdoc />
    public override int SortingIndex => 2;

    /// <inheritdoc />
    public SscParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }
}
