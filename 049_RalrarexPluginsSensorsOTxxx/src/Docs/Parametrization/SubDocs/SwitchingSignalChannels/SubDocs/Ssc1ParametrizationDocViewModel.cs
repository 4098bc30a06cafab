/*
 * Parametrization counterpart of Ssc1DocViewModelBase in the switching signal channels section,
 * with no behaviour of its own; its constructor only forwards the device model manager and chart
 * area factory.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs
{
    public sealed class Ssc1ParametrizationDocViewModel :
        Ssc1DocViewModelBase
    {
        public Ssc1ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        ) : base(deviceModelManager, chartAreaFactory) { }
    }
}
