using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Identity and process data sizes of the device on a port, as read from its direct parameters.
    /// </summary>
    public class DeviceInfo : IDeviceInfo
    {
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public string SerialNumber { get; set; }
        public IoLinkRevision Revision { get; set; }
        public int PdiBitCount { get; set; }
        public int PdiByteCount { get; set; }
        public int PdoBitCount { get; set; }
        public int PdoByteCount { get; set; }
        public int VendorId { get; set; }
        public int DeviceId { get; set; }
        public bool IsduSupport { get; set; }
        public bool SioSupport { get; set; }
        public string FirmwareRevision { get; set; }
        public string HardwareRevision { get; set; }

        /// <summary>
        /// Cycle time the master runs the device with.
        /// </summary>
        public TimeSpan MasterCycleTime { get; set; }
    }
}
