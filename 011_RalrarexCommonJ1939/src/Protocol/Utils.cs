/*
 * Static helpers for the J1939 code: debug logging of CAN frames, bit masks and a check for
 * claimable addresses.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.J1939.Protocol;

public class Utils
{
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<Utils>.Create();
    public static void WriteSentFrame(Sample<CanFrame> sample, string message= "") => Logger.Debug("Sent\t" + PrintCanFrame(sample, message));
    public static void WriteReceivedFrame(Sample<CanFrame> sample, string message = "") => Logger.Debug("Recvd\t" + PrintCanFrame(sample, message));

    public static ulong GetBitMask(int fromBit, int toBit)
    {
        // Sets bits fromBit through toBit - 1; for example fromBit 8 and toBit 16 give ((1 << 8) -
        // 1) << 8 = 0xFF00.
        return ((1UL << (toBit - fromBit)) - 1) << fromBit;
    }

    public static bool IsAddressValid(uint? addressToClaim)
    {
        // Null and any value at or above Constants.AddressNotControlled are invalid.
        return (addressToClaim != null && addressToClaim < Constants.AddressNotControlled);
    }
    
    public static string PrintCanFrame(Sample<CanFrame>? sample, string message= "")
    {
        if (sample == null)
        {
            return "";
        }

        var frame = sample.Value;
        Id id = new Id(frame.Id);
        // Broadcast frames print All as the destination; other frames print the PduSpecific byte
        // as the destination address.
        if (id.Communication == Id.CommunicationType.Broadcast)
        {
            return $"{id.PduFormat:X} ({(Constants.PduFormats)(int)id.PduFormat})\t\t {id.IdValue:X} {id.SourceAddress:X} --> All | {frame.Dlc:X} | {frame.Data.ToHexString()}";
        }
        return $"{id.PduFormat:X} ({(Constants.PduFormats)(int)id.PduFormat})\t\t {id.IdValue:X} {id.SourceAddress:X} --> {id.PduSpecific:X} | {frame.Dlc:X} | {frame.Data.ToHexString()} {message}";
    }
}
