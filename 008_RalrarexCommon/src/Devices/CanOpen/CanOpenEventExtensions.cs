using System;
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// The texts a trace shows for a CANopen event: its service (CiA 301) by the names the trace
/// filter selects (NMT, EMCY, SDO, TXPDO1 to TXPDO4, SRDO and its number, SYNC, HEARTBEAT), what it carried and its
/// frames.
/// </summary>
public static class CanOpenEventExtensions
{
    public static string GetFunction(this ICanOpenEvent canOpenEvent)
    {
        return canOpenEvent switch
        {
            EmcyMessage => "EMCY",
            NmtEvent => "NMT",
            TxPdoEvent pdo => $"TXPDO{(int)pdo.TxPdo}",
            SrdoIndication srdo => $"SRDO {srdo.SrdoNumber}",
            SyncEvent => "SYNC",
            HeartBeatEvent => "HEARTBEAT",
            SdoEvent => "SDO",
            _ => canOpenEvent.GetType().Name
        };
    }

    public static string GetDetails(this ICanOpenEvent canOpenEvent)
    {
        return canOpenEvent switch
        {
            EmcyMessage emcy => $"Error code 0x{emcy.ErrorCodeValue:X4}" +
                                (emcy.ErrorCode is { } code ? $" ({code.GetDescription()})" : emcy.ErrorCodeClass is { } codeClass ? $" ({codeClass.GetDescription()})" : "") +
                                $", error register 0x{emcy.ErrorRegister:X2}, manufacturer-specific {emcy.ManufacturerSpecificErrorCode.ToHexString()}",
            NmtEvent nmt => nmt.NmtState.GetDescription(),
            TxPdoEvent pdo => pdo.Data.ToHexString(),
            SrdoIndication srdo => srdo.Type.GetDescription(),
            HeartBeatEvent heartBeat => heartBeat.State.GetDescription(),
            SdoEvent sdo => $"{(sdo.Direction == SdoDirection.Read ? "Upload" : "Download")} {sdo.Index:X4}h sub-index {sdo.SubIndex}" +
                            (sdo.AbortCode is { } abortCode ? $": abort code 0x{(uint)abortCode:X8} ({abortCode.GetDescription()})" : ""),
            _ => string.Empty
        };
    }

    /// <summary>
    /// One line a frame: identifier, length and data bytes.
    /// </summary>
    public static string GetCanFrames(this ICanOpenEvent canOpenEvent)
    {
        return string.Join(Environment.NewLine, canOpenEvent.CanFrames.Select(frame => $"{frame.Id:X3}h [{frame.Dlc}] {frame.Data.ToHexString()}"));
    }
}
