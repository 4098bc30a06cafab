/*
 * Supplies the description for generic Ixxat CAN interfaces; discovery, connection and driver
 * checks come from DeviceFactoryBase.
 */
using Ralrarex.Common.Devices;
using Ixxat.Vci4;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    /// <summary>
    /// Claims every Ixxat device except the embedded adapter, which LorsavoDeviceFactory handles.
    /// </summary>
    public class IxxatDeviceFactory : DeviceFactoryBase
    {
        /// <summary>
        /// A new description object is built on every read.
        /// </summary>
        public override DeviceDescription Description =>
            new DeviceDescription
            {
                Vendor = "Ixxat",
                Type = "CAN Interface",
                DisplayName = "Ixxat VCI4 CAN",
                LogoUri = null,
                Tags =
                [
                    DeviceTypeTag.Can
                ]
            };

        protected override bool MatchesDescription(string description)
        {
            // Case-insensitive, culture-invariant comparison whose result is the exact complement
            // of the embedded-adapter factory's test, so each device matches exactly one of the
            // two.
            return !description.Equals(EmbeddedDeviceDescription, System.StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
