using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Parametrization.SubDocs;

/// <summary>
/// Represents a data acquisition document that is included in the parametrization tabs.
/// </summary>
public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
{
    /// <inheritdoc />
    public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }
}
