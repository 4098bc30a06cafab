/*
 * Places the first switching-signal channel document under the channels tab. Its content comes
 * from Ssc1DocViewModelBase, the same base the single-switch document uses, and only the host
 * check is defined here.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase
{
    public Ssc1ParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory,
        IHelpTipServiceAllocator helpTipServiceAllocator,
        IChartConfigurationManager chartConfigManager)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
    { }

    /// <summary>
    /// Matches on type alone, against SscsParametrizationTabbedDocViewModel, and unlike the
    /// single-switch document it never reads the switch count from the model.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is SscsParametrizationTabbedDocViewModel;
    }
}
