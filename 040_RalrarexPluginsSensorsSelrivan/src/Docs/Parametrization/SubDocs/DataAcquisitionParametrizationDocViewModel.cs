/*
 * Parametrization variant of the data-acquisition document view model. It adds no behavior of its
 * own and passes the device model manager and chart area factory straight to
 * DataAcquisitionDocViewModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs
{
    public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
    {
        public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }
    }
}
