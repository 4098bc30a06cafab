/*
 * Defines the switching signal channels tab under the parametrization container, shown only for
 * IO-Link sensors whose device model carries a PACxxSwitchAddition. It mirrors the monitoring
 * variant, differing only in the parent container type it accepts.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;

public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<ConductivityDeviceModelBase>, IDependOnItemAndModel
{
    public SscsParametrizationTabbedDocViewModel(
        IDeviceModelManager deviceModelManager
    ) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }

    /// <summary>
    /// Index 10 falls between the data acquisition (0) and input/output (20) parametrization
    /// sub-docs.
    /// </summary>
    public override int SortingIndex => 10;

    /// <summary>
    /// All three conditions must hold: the item model is an IIoLinkSensor, the item is the
    /// parametrization container, and the sensor's device model has the addition. A null device
    /// model compares unequal to true, so it gives false.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem? item, object? itemModel)
    {
        if (itemModel is not IIoLinkSensor ioLinkItemModel) return false;
        if (item is ParametrizationTabbedDocViewModel)
        {
            return GetDeviceModelFor(ioLinkItemModel)?.HasAddition<PACxxSwitchAddition>() == true;
        }
        return false;
    }

}
