/*
 * Parametrization counterpart of Ssc4DocViewModelBase in the switching signal channels section,
 * with no behaviour of its own; its constructor only forwards the device model manager and chart
 * area factory.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs
{
    public sealed class Ssc4ParametrizationDocViewModel :
        Ssc4DocViewModelBase
    {
        public Ssc4ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        ) : base(deviceModelManager, chartAreaFactory) { }
    }
}
