/*
 * Parametrization data acquisition doc view model with no behaviour of its own; it only hands the
 * device model manager and chart area factory to DataAcquisitionDocViewModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs
{
    public sealed class DataAcquisitionParametrizationDocViewModel :
        DataAcquisitionDocViewModelBase
    {
        public DataAcquisitionParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        ) : base(deviceModelManager, chartAreaFactory) { }
    }
}
