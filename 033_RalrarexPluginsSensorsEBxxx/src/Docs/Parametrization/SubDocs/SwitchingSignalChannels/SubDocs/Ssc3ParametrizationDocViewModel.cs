/*
 * Places the third switching-signal-channel document view model under the parametrization
 * switching-signal-channel tabbed document; both services pass unchanged to its base.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc3ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : Ssc3DocViewModelBase(deviceModelManager, chartAreaFactory)
{
    /// <summary>
    /// This is the same container type used by the channel 1 and channel 2 documents.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is SscsParametrizationTabbedDocViewModel;
}
