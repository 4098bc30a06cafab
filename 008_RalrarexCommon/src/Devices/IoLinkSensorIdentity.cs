/*
 * Builds a sensor's identity from its device info. The display name is the product name. The
 * unique id joins the vendor id padded to 5 digits, the device id padded to 8, the product id and
 * the serial number, e.g. vendor 42, device 7, product "P1", serial "S9" gives
 * "IOLDEVICE_00042_00000007_P1_S9". The properties read through to the same DeviceInfo.
 */
using System;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.Devices
{
    public class IoLinkSensorIdentity : Identity
    {
        private readonly DeviceInfo _deviceInfo;

        public IoLinkSensorIdentity(DeviceInfo deviceInfo) : base(deviceInfo.ProductName,
            $"IOLDEVICE_{deviceInfo.VendorId:D5}_{deviceInfo.DeviceId:D8}_{deviceInfo.ProductId}_{deviceInfo.SerialNumber}")
        {
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
        }

        public int VendorId => _deviceInfo.VendorId;

        public int DeviceId => _deviceInfo.DeviceId;

        public string ProductId => _deviceInfo.ProductId;

        public string SerialNumber => _deviceInfo.SerialNumber;
    }
}
