/*
 * Provides a sealed parametrization view model for Ssc2 that inherits all behaviour from
 * Ssc2DocViewModelBase and declares no members itself.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O500.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc2ParametrizationDocViewModel : Ssc2DocViewModelBase
{
    /// <summary>
    /// Hands both injected services to the base constructor without checking or changing them.
    /// </summary>
    public Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }
}
