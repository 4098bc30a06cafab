/*
 * Builds the left-pane "Output settings" group that edits how the R600V sends its main CAN
 * message, shown only beside data acquisition documents. Its single section holds the output mode
 * and the PDU1 destination address when the device model has them. These are followed by the
 * message PGN and the message period, which are added without any presence check.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.HexadecimalElements;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.LeftPane;

public class CanSettingsGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>
{
    public CanSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => "Output settings";

    public override int SortingIndex => 1;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
    {
        // We must show this group only for Data Acquisition Documents
        return doc is DataAcquisitionDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        var subSection = AddSection(new DeviceGroupSectionViewModel("Main message"));

        // Output mode and destination address are both optional, so a device lacking them shows
        // only the PGN and the period.
        if (DeviceModel.HasParameter<MainMessageOutputMode>())
        {
            subSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<MainMessageOutputMode>()));
        }

        if (DeviceModel.HasParameter<Pdu1DestinationAddressParameter>())
        {
            // Address and PGN use the hexadecimal text box component, while the period below uses
            // a plain text box.
            subSection.AddComponent(new DeviceGroupTextAndHexTextBoxViewModel(DeviceModel.GetParameter<Pdu1DestinationAddressParameter>()));
        }

        subSection.AddComponent(new DeviceGroupTextAndHexTextBoxViewModel(DeviceModel.GetParameter<MainMessagePgnParameter>()));
        subSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MainMessagePeriodParameter>()));
    }
}
