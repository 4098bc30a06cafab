/*
 * Builds the left-pane "FFT settings" group, shown only beside FFT data documents. It adds editors
 * only when the device model offers the FFT service and its firmware type is M8F; otherwise the
 * group is left with no sections. The editors cover output mode, the PGNs of the absolute and
 * difference messages, the transmit and averaging periods, and the bin count.
 */
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.LeftPane;

public class FftGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>
{
    public FftGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => "FFT settings";

    public override int SortingIndex => 4;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
    {
        // We must show this group only for FFT Data Documents
        return doc is FftDataDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Both conditions must hold; the FFT logging group uses the same check, so the two groups
        // are filled for the same devices.
        if (!DeviceModel.HasService<DeviceFftService>() ||
            DeviceModel.GetFirmwareVersion().FirmwareType != FirmwareType.M8F)
        {
            return; // not visible for other layouts
        }

        var deviceSection = AddSection(new DeviceGroupSectionViewModel("General settings"));

        // Only output mode uses a combo box; the other five values are typed into plain text
        // boxes, including both PGNs, which the output settings group edits in a hex text box
        // instead.
        deviceSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<FftOutputModeParameter>()));
        deviceSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FftAbsMessagePgnParameter>()));
        deviceSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FftDiffMessagePgnParameter>()));
        deviceSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FftTransmitPeriodParameter>()));
        deviceSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FftAveragingPeriodParameter>()));
        deviceSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FftBinCountParameter>()));
    }
}
