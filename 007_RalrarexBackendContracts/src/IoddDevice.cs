/*
 * Immutable description of one device found in an IODD search: vendor and device ids and names,
 * article number, IO-Link revision and IODD version. All values are set once in the constructor
 * and exposed only through get-only properties.
 */
namespace Ralrarex.Backend.Contracts
{
    public class IoddDevice
    {
        /// <summary>
        /// Stores each argument unchanged; the constructor checks nothing, so null or empty strings
        /// are kept as given.
        /// </summary>
        public IoddDevice(
            int vendorId, int deviceId, string vendorName, string deviceName, string articleNumber,
            string ioLinkRevision, string ioddVersion)
        {
            VendorId = vendorId;
            DeviceId = deviceId;
            VendorName = vendorName;
            DeviceName = deviceName;
            ArticleNumber = articleNumber;
            IoLinkRevision = ioLinkRevision;
            IoddVersion = ioddVersion;
        }

        public int VendorId { get; }
        public int DeviceId { get; }
        public string VendorName { get; }
        public string DeviceName { get; }
        public string ArticleNumber { get; }
        public string IoLinkRevision { get; }
        public string IoddVersion { get; }
    }
}
