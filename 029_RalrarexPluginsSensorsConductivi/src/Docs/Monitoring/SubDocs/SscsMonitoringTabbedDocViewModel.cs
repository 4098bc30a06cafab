/*
 * Defines the switching signal channels tab under the monitoring container, shown only for IO-Link
 * sensors whose device model carries a PACxxSwitchAddition. It implements IDependOnItemAndModel,
 * so its check sees both the parent item and the item model.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;

public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<ConductivityDeviceModelBase>, IDependOnItemAndModel
{
    public SscsMonitoringTabbedDocViewModel(
        IDeviceModelManager deviceModelManager
    ) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }

    /// <summary>
    /// Index 10 falls between the data acquisition (0) and input/output (20) monitoring sub-docs.
    /// </summary>
    public override int SortingIndex => 10;

    /// <summary>
    /// All three conditions must hold: the model is an IIoLinkSensor, the item is the monitoring
    /// container, and the device model found for that sensor has the addition. Comparing with true
    /// turns a null device model into false.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem? item, object? itemModel)
    {
        if (itemModel is not IIoLinkSensor ioLinkItemModel) return false;
        if (item is MonitoringTabbedDocViewModel)
        {
            return GetDeviceModelFor(ioLinkItemModel)?.HasAddition<PACxxSwitchAddition>() == true;
        }
        return false;
    }

}
