/*
 * Parametrization quality doc view model with no behaviour of its own; it only hands the device
 * model manager and chart area factory to QualityDocViewModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs
{
    public sealed class QualityParametrizationDocViewModel :
        QualityDocViewModelBase
    {
        public QualityParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        ) : base(deviceModelManager, chartAreaFactory) { }
    }
}
