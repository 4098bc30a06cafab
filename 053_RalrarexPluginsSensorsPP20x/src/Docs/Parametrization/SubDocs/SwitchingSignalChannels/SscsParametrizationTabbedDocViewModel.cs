/*
 * Defines a nested tab for the switching signal channels under the parametrization tab. It appears
 * only when the item model is an IO-Link sensor whose device model reports a second switching
 * signal channel.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs.SwitchingSignalChannels;

public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<PP20xDeviceModelBase>, IDependOnItemAndModel
{
    public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }
    public override int SortingIndex => 1;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (item is ParametrizationTabbedDocViewModel)
        {
            if (itemModel is IIoLinkSensor ioLinkSensor)
            {
                var deviceModel = GetDeviceModelFor(ioLinkSensor);
                // The null-conditional call gives a bool? that is null when no device model is
                // found. The check below treats null like false, so the tab then stays hidden.
                var hasSsc2 = deviceModel?.HasSwitchingSignalChannel2();
                if (hasSsc2.HasValue && hasSsc2.Value)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
