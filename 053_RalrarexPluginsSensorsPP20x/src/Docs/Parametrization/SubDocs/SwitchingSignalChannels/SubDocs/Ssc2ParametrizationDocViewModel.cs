/*
 * Accepts the channel-two parametrization document only under the per-channel tab host, and only
 * for an IO-Link sensor whose device model reports a second switching channel. Unlike channel one,
 * it never changes its title.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc2ParametrizationDocViewModel : Ssc2DocViewModelBase, IDependOnItemAndModel
{
    public Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (item is SscsParametrizationTabbedDocViewModel)
        {
            if (itemModel is not IIoLinkSensor ioLinkSensor)
            {
                return false;
            }

            var deviceModel = GetDeviceModelFor(ioLinkSensor);
            // Comparing with true rejects both a missing device model and one without channel 2.
            if (deviceModel?.HasSwitchingSignalChannel2() == true)
            {
                return true;
            }
        }

        return false;
    }
}
