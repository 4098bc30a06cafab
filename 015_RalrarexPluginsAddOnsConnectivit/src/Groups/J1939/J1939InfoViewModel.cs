/*
 * Shows identity details of the J1939 device selected in a device topology document: part, serial,
 * type, manufacturer, firmware and the NonLorsavo ECU and software info. On each selection the
 * panel hides itself unless the device has a J1939DeviceIdentity with at least one of the fields
 * named in the existing visibility comment set. Otherwise it copies every identity field into its
 * bindable properties.
 */
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public class J1939InfoViewModel : GroupContentViewModelBase
{
    private string _applicationFirmwareVersion;
    private string _bootloaderFirmwareVersion;
    private string _deviceType;
    private string _manufacturer;
    private string _nonLorsavoEcuInfo;
    private string _nonLorsavoSoftwareInfo;
    private string _partNumber;
    private string _partRevision;
    private string _serialNumber;

    public string PartNumber
    {
        get => _partNumber;
        set => Set(ref _partNumber, value);
    }

    public string PartRevision
    {
        get => _partRevision;
        set => Set(ref _partRevision, value);
    }

    public string SerialNumber
    {
        get => _serialNumber;
        set => Set(ref _serialNumber, value);
    }

    public string DeviceType
    {
        get => _deviceType;
        set => Set(ref _deviceType, value);
    }

    public string Manufacturer
    {
        get => _manufacturer;
        set => Set(ref _manufacturer, value);
    }

    public string ApplicationFirmwareVersion
    {
        get => _applicationFirmwareVersion;
        set => Set(ref _applicationFirmwareVersion, value);
    }

    public string BootloaderFirmwareVersion
    {
        get => _bootloaderFirmwareVersion;
        set => Set(ref _bootloaderFirmwareVersion, value);
    }

    public string NonLorsavoEcuInfo
    {
        get => _nonLorsavoEcuInfo;
        set => Set(ref _nonLorsavoEcuInfo, value);
    }

    public string NonLorsavoSoftwareInfo
    {
        get => _nonLorsavoSoftwareInfo;
        set => Set(ref _nonLorsavoSoftwareInfo, value);
    }

    public override string DisplayName => "Device Info";

    /// <summary>
    /// Evaluated from CurrentItem on every read, so it follows the base class's current item and is
    /// null for no item or a non-J1939 item.
    /// </summary>
    private IJ1939Device Sensor => CurrentItem?.ItemModel as IJ1939Device;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
        doc is J1939DeviceTopologyDocViewModel;

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // This covers an empty selection, a non-J1939 item, and an identity of another type. The
        // properties are not cleared, so they still hold the last shown device's values while the
        // panel is hidden.
        if (Sensor?.Identity is not J1939DeviceIdentity identity)
        {
            IsVisible = false;
            return;
        }

        // Visibility depends only on the device type and the two NonLorsavo fields; part number
        // or firmware alone do not show the panel.
        if (identity.DeviceType.IsNullOrEmpty() && identity.NonLorsavoEcuInfo.IsNullOrEmpty() &&
            identity.NonLorsavoSoftwareInfo.IsNullOrEmpty())
        {
            IsVisible = false;
            return;
        }

        IsVisible = true;

        // All nine fields are copied even when null or empty. A device that has only
        // NonLorsavoEcuInfo therefore shows the panel with blank part and firmware fields,
        // overwriting the earlier values.
        PartNumber = identity.PartNumber;
        PartRevision = identity.PartRevision;
        SerialNumber = identity.SerialNumber;

        DeviceType = identity.DeviceType;
        Manufacturer = identity.Manufacturer;

        ApplicationFirmwareVersion = identity.ApplicationFirmwareVersion;
        BootloaderFirmwareVersion = identity.BootloaderFirmwareVersion;

        NonLorsavoEcuInfo = identity.NonLorsavoEcuInfo;
        NonLorsavoSoftwareInfo = identity.NonLorsavoSoftwareInfo;
    }
}
