/*
 * Claims only the embedded adapter whose description matches the shared constant. It presents that
 * device under its own vendor, display name and device name instead of the hardware description,
 * and points to its own driver download.
 */
using Ralrarex.Common.Devices;
using Ixxat.Vci4;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public class LorsavoDeviceFactory : DeviceFactoryBase
    {
        private const string DeviceDescription = "USB-C CAN Adapter";
        public override DeviceDescription Description
        {
            get
            {
                return new DeviceDescription
                {
                    Vendor = "Lorsavo",
                    Type = "CAN Interface",
                    DisplayName = DeviceDescription,
                    LogoUri = null,
                    Tags =
                    [
                        DeviceTypeTag.Can
                    ]
                };
            }
        }

        protected override bool MatchesDescription(string description)
        {
            // The same case-insensitive comparison that the generic factory negates.
            return description.Equals(EmbeddedDeviceDescription, System.StringComparison.InvariantCultureIgnoreCase);
        }

        protected override string GetDescription(IVciDevice device)
        {
            // Every discovered device gets this fixed name, whatever the hardware reports.
            return DeviceDescription;
        }

        /// <summary>
        /// Passed to each DeviceConnection, so the opened device API carries this name too.
        /// </summary>
        protected override string DeviceName => DeviceDescription;

        public override string DriverSource => "https://media.lorsavo.example/Driver_VCI-V4-Windows10-11.zip";
    }
}
