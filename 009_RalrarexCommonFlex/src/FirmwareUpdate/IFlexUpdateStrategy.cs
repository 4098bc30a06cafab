/*
 * Runs a firmware update in steps: InitializeUpdate with an optional header, TransmitPackage for
 * each package, then Finish. The two size properties give the header and package sizes.
 */
using Ralrarex.Common.Flex.DeviceDescription;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.FirmwareUpdate
{
    public interface IFlexUpdateStrategy
    {
        uint FirmwareHeaderSize { get; }
        ushort PackageSize { get; }

        Task<bool> InitializeUpdate(FlexDeviceDescription deviceDescription, byte[]? firmwareHeader = null);

        bool TransmitPackage(byte[] packageData);

        Task<bool> Finish();
    }
}
