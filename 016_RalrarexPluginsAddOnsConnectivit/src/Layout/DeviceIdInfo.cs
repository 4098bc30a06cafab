/*
 * Identifies a device by vendor and device number and writes that identity into DashboardData. One
 * constructor takes the two numbers directly. The other reads them from a sensor, choosing by the
 * sensor's interface and recording a type label. VendorDeviceId and DeviceTypeId are rebuilt on
 * every read, and SetIdentity copies them into the data.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;

public readonly struct DeviceIdInfo : IDashboardDataIdentitySetter
{
    public DeviceIdInfo(int vendorId, int deviceId)
    {
        VendorId = vendorId;
        DeviceId = deviceId;
        // Here the unique id is just the vendor-device pair: vendor 5 and device 12 give "5-12".
        // Because the type is empty, DeviceTypeId becomes "-5-12".
        DeviceUId = $"{VendorId}-{DeviceId}";
        DeviceType = string.Empty;
    }

    public DeviceIdInfo(Common.Devices.ISensor sensor)
    {
        DeviceUId = sensor.Identity.UniqueId;
        // Cases are tested top to bottom, so a sensor matching several interfaces takes the first
        // matching branch, and an unmatched sensor throws.
        switch (sensor)
        {
            case Common.Devices.IoLink.IIoLinkSensor ioLink:
                VendorId = ioLink.VendorId;
                DeviceId = ioLink.DeviceId;
                DeviceType = "IOLink";
                break;
            case Common.Devices.CanOpen.ICanOpenDevice canOpen:
                VendorId = (int)canOpen.Eds.DeviceInfo.VendorNumber;
                DeviceId = (int)canOpen.Eds.DeviceInfo.ProductNumber;
                DeviceType = "CANOpen";
                break;
            case IFlexSensor flex:
                VendorId = 350;
                DeviceId = (int)flex.DeviceId;
                DeviceType = "Flex";
                break;
            case IJ1939Device J1939Device:
                // This cast throws InvalidCastException if the device's Identity is not a
                // J1939DeviceIdentity.
                var deviceId = (J1939DeviceIdentity)J1939Device.Identity;
                VendorId = deviceId.ManufacturerCode;
                DeviceId = deviceId.DeviceId;
                DeviceType = "J1939";
                break;
            default:
                throw new ArgumentException(nameof(sensor));
        }
    }

    public int VendorId { get; }
    public int DeviceId { get; }
    public string DeviceUId { get; }
    public string VendorDeviceId => $"{VendorId}-{DeviceId}";
    public string DeviceTypeId => $"{DeviceType}-{VendorId}-{DeviceId}";
    public string DeviceType { get; }

    /// <summary>
    /// Overwrites both id fields on the given data object and throws NullReferenceException if data
    /// is null.
    /// </summary>
    public void SetIdentity(DashboardData data)
    {
        data.VendorDeviceId = VendorDeviceId;
        data.DeviceTypeId = DeviceTypeId;
    }
}
