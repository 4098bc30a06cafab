/*
 * Wraps one CAN frame as a J1939 trace row. The constructor splits the frame identifier with Id
 * into hex text for source address and PGN and a multi-line identifier breakdown. It passes the
 * identifier and data to J1939MessageInterpreter for a summary, detail lines and row colour. All
 * values are computed once and exposed read-only.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Protocol;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

public class J1939CanMessageViewModel : CanMessageViewModel
{
    public J1939CanMessageViewModel(ICanFrame message, ulong? baseTimestamp = null, int index = 0)
        : base(message, baseTimestamp, index)
    {
        var id = new Id(message.Id);
        SourceAddress = $"{id.SourceAddress:X2}";
        Pgn = $"{id.Pgn:X6}";
        // True only when the source address is 248.
        ServiceToolRequest = id.SourceAddress == 248;

        var interpreted = J1939MessageInterpreter.Interpret(id, message.Data);
        InterpretedId = GenerateIdText(id);
        // Interpret returns null for PGNs it does not decode, and its Background can be null; such
        // rows get a white background. When Interpret returns null, Info is also null and Details
        // is an empty string.
        BackgroundBrush = interpreted?.Background ?? Brushes.White;
        Info = interpreted?.Info;
        Details = string.Join("\n", interpreted?.Details ?? Array.Empty<string>());
    }

    public string InterpretedId { get; }
    public bool ServiceToolRequest { get; }
    public Brush BackgroundBrush { get; }
    public string SourceAddress { get; }
    public string Pgn { get; }
    public string Info { get; }
    public string Details { get; }

    private static string GenerateIdText(Id id) =>
        $"Priority:      {id.Priority}\n" +
        $"Data Page:    {id.DataPage}\n" +
        $"PDU Format:   {id.PduFormat:X2}\n" +
        $"PDU Specific: {id.PduSpecific:X2}\n" +
        $"Source Addr.: {id.SourceAddress:X2}";
}
