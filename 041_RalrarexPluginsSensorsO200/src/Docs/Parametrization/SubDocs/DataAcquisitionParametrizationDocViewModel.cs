/*
 * Parametrization view of the data-acquisition document; it adds no behaviour of its own and only
 * fixes the constructor dependencies that the shared base type receives.
 */
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs;

public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
{
    /// <summary>
    /// Both services are passed unchanged to the base constructor, which is where any use of them
    /// happens.
    /// </summary>
    public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }
}
