/*
 * Switching-signal-channel tab document nested under parametrization: it is associated only with a
 * ParametrizationTabbedDocViewModel item, never directly with a device page.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.SwitchingSignalChannels;

public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<SelrivanDeviceModelBase>
{
    public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }

    /// <summary>
    /// Sort position 1 under the parametrization tab, before input/output (2) and save-and-restore
    /// (4).
    /// </summary>
    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }
}
