using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Plugins.Sensors.GIMxxx;

/// <summary>
/// Tells the one- and two-dimensional inclinometers of one vendor and product apart (the tag the
/// type provider keys its models by): a device that answers for a lateral slope object (CiA 410:
/// 6020h 16-bit, 6120h 32-bit) is two-dimensional.
/// </summary>
public class GIMxxxDeviceDiscriminator : ICanOpenDeviceDiscriminator
{
    private static readonly int[] LateralSlopeIndexes = [0x6020, 0x6120];

    public uint[] VendorIds { get; } = [95, 236];

    public uint[] ProductCodes { get; } = [1344, 64, 1536, 1537];

    public async Task<IdentificationResult> Identify(DeviceInfo deviceInfo, ISdoService sdoService)
    {
        var tag = CanOpenDeviceTag.OneDim;
        foreach (var index in LateralSlopeIndexes)
        {
            try
            {
                await sdoService.ReadIndexAsync(index, 0).ConfigureAwait(false);
                tag = CanOpenDeviceTag.TwoDim;
                break;
            }
            catch (SdoAbortException)
            {
            }
        }

        // The compatibility ID and version stay the device's own (vendor and product, 100Ah).
        return new IdentificationResult(null, null, tag);
    }
}
