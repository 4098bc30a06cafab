using System.Collections.Generic;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// How a device factory presents its devices: vendor, type, display name, logo and tags.
    /// </summary>
    public class DeviceDescription
    {
        public string Vendor { get; set; }
        public string Type { get; set; }
        public string DisplayName { get; set; }
        public string LogoUri { get; set; }

        /// <summary>
        /// The help topic shown beside the factory's connection dialog.
        /// </summary>
        public string HelpId { get; set; }

        /// <summary>
        /// A longer text shown as the factory's tool tip.
        /// </summary>
        public string AdditionalInfo { get; set; }

        /// <summary>
        /// The master type of an IO-Link master factory, e.g. "IOLINKMASTERTYPE_LORSAVO_USB_C".
        /// </summary>
        public string MasterType { get; set; }

        public IEnumerable<DeviceTypeTag> Tags { get; set; }
    }
}
