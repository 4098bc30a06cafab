/*
 * Decides whether firmware update files in the plugin's Firmware folder apply to a connected
 * master. The pattern, file format and search path configure the base class, whose
 * CheckUpdateAvailability compares the master's info with the files found. Only devices that have
 * an identity and whose master name matches are considered.
 */
using System.IO;
using System.Threading.Tasks;
using Ralrarex.Visuals.Utils;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    public class FirmwareUpdateChecker : FirmwareUpdateCheckerBase
    {
        public FirmwareUpdateChecker(string firmwareSearchPath)
        {
            // Version text of the form two digits, any character, two digits, any character, two
            // digits, for example 01.02.03.
            _firmwarePattern = @"\d\d.\d\d.\d\d";
            _firmwareFileFormat = "*.dfu";
            // The installer passes the plugin assembly's directory, so files are searched in a
            // Firmware subfolder next to the plugin.
            FirmwareSearchPath = Path.Combine(firmwareSearchPath, "Firmware");
        }

        public override bool CanUpdate(IDevice device)
        {
            if (device?.Identity == null)
            {
                return false;
            }

            return (device as IIoLinkMaster)?.MasterInfo.Name == "USB-C IO-Link Master";
        }

        public override Task<FirmwareUpdateInfo> IsUpdateAvailable(IDevice device)
        {
            // Any other device gets a result with UpdateAvailable false instead of an exception.
            if (device?.Identity != null && (device as IIoLinkMaster)?.MasterInfo.Name == "USB-C IO-Link Master")
            {
                return Task.FromResult(CheckUpdateAvailability(((IIoLinkMaster)device).MasterInfo));
            }

            return Task.FromResult(new FirmwareUpdateInfo { UpdateAvailable = false });
        }
    }
}
