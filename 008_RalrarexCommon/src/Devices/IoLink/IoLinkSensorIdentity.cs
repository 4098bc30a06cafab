/*
 * Derives a sensor's identity from its device info. Vendor 42 and device 1234 give
 * "IOLDEVICE_00042_00001234_<product>_<serial>", padded to five and eight digits.
 */
namespace Ralrarex.Common.Devices.IoLink
{
    public class IoLinkSensorIdentity : Identity, IHaveCompatibilityId, IHaveSerialNumber
    {
        private readonly IDeviceInfo _deviceInfo;

        public IoLinkSensorIdentity(IDeviceInfo deviceInfo)
            : base(deviceInfo.ProductName, $@"IOLDEVICE_{deviceInfo.VendorId:D5}_{deviceInfo.DeviceId:D8}_{deviceInfo.ProductId}_{deviceInfo.SerialNumber}")
        {
            _deviceInfo = deviceInfo;
        }

        public int VendorId => _deviceInfo.VendorId;
        public int DeviceId => _deviceInfo.DeviceId;
        public string ProductId => _deviceInfo.ProductId;
        public string SerialNumber => _deviceInfo.SerialNumber;

        /// <summary>
        /// Uses vendor and device ids only, for example "42_1234", so units that differ only in
        /// product id or serial share it.
        /// </summary>
        public string CompatibilityId => $"{VendorId}_{DeviceId}";
    }
}
