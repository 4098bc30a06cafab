/*
 * Parametrization variant of the Ssc2 document view model. It adds nothing and passes the device
 * model manager and chart area factory straight to Ssc2DocViewModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs
{
    public sealed class Ssc2ParametrizationDocViewModel : Ssc2DocViewModelBase
    {
        public Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }
    }
}
