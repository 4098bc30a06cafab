/*
 * Decides whether the channel-one parametrization document belongs under a host document and, when
 * it does, sets its title. Sensors without a second channel get it directly under the main
 * parametrization tabs, titled as the only switching channel, while under the per-channel tab host
 * it is titled as channel one.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

public sealed class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase, IDependOnItemAndModel
{
    public Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (item is ParametrizationTabbedDocViewModel && itemModel is IIoLinkSensor ioLinkSensor)
        {
            var deviceModel = GetDeviceModelFor(ioLinkSensor);
            // A null device model gives null == false, which is false, so a sensor with an unknown
            // device model is rejected here.
            if (deviceModel?.HasSwitchingSignalChannel2() == false)
            {
                DisplayName = DocTitles.SwitchingSignalChannel1;
                return true;
            }

            return false;
        }

        // Accepted whatever the item model is.
        if (item is SscsParametrizationTabbedDocViewModel)
        {
            DisplayName = DocTitles.Ssc1;
            return true;
        }

        return false;
    }
}
