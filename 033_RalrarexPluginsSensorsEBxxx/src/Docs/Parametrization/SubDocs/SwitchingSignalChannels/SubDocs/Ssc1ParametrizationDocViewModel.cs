/*
 * Places the first switching-signal-channel document view model under the parametrization
 * switching-signal-channel tabbed document; both services pass unchanged to its base.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : Ssc1DocViewModelBase(deviceModelManager, chartAreaFactory)
{
    /// <summary>
    /// Null or any other item type fails the test and returns false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is SscsParametrizationTabbedDocViewModel;
}
