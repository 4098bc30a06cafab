/*
 * Parametrization view of the first switching signal channel document; the constructor forwards
 * the device model manager and chart area factory to the base type unchanged.
 */
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase
{
    public Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }
}
