/*
 * Turns a J1939 frame's PGN and data bytes into a J1939Message for the trace view. Interpret picks
 * one decoder per supported PGN: DM1, DM14, DM15, DM16, acknowledgement, PGN request, transport
 * data transfer, connection management and address claim. Every other PGN gets null. Each decoder
 * builds a summary line, optional detail lines and one of the fixed brushes. Several decoders
 * check the data length first and return a red message holding the raw hex instead of decoding.
 * DM14 and DM15 fields come from the parse helpers of DM14Request and DM15Response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common.J1939.Protocol;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

public static class J1939MessageInterpreter
{
    /// <summary>
    /// Fixed row colours, one per message type; red marks frames whose data length a decoder
    /// rejects.
    /// </summary>
    private static readonly Brush InvalidMessageBrush = Brushes.Red;
    private static readonly Brush DM1Brush = Brushes.LightSalmon;
    private static readonly Brush RequestPGNBrush = Brushes.Violet;
    private static readonly Brush TransportProtocolBrush = Brushes.LimeGreen;
    private static readonly Brush TransportDataBrush = Brushes.LightGreen;
    private static readonly Brush AddressClaimBrush = Brushes.Yellow;
    private static readonly Brush DM14Brush = Brushes.DeepSkyBlue;
    private static readonly Brush DM15Brush = Brushes.LightSkyBlue;
    private static readonly Brush DM16Brush = Brushes.LightBlue;

    public static J1939Message Interpret(Id id, byte[] messageData)
    {
        // Only the PGN selects a decoder, for example Pgn 0xEA00 goes to InterpretRequestPgn. The
        // address-claim decoder also gets the source address because its summary names it.
        return id.Pgn switch
        {
            0xFECA => InterpretDM1(messageData),
            0xD700 => InterpretDM16(messageData),
            0xD800 => InterpretDM15(messageData),
            0xD900 => InterpretDM14(messageData),
            0xE800 => InterpretAck(messageData),
            0xEA00 => InterpretRequestPgn(messageData),
            0xEB00 => InterpretDataTransfer(messageData),
            0xEC00 => InterpretConnectionManagement(messageData),
            0xEE00 => InterpretAddressClaim(id.SourceAddress, messageData),
            _ => null
        };
    }

    private static J1939Message InterpretConnectionManagement(byte[] bytes)
    {
        // Every control type later reads bytes 5 to 7 for the PGN, so shorter data is reported as
        // invalid together with its hex dump.
        if (bytes.Length < 8)
            return new J1939Message("CM Message data invalid: " + bytes.ToHexString(), null, InvalidMessageBrush);

        var control = bytes[0];
        string control_text;
        var details = new List<string>();

        switch(control) 
        {
        case 0x10:
            control_text = "CM_RTS";
            details.Add("Request to send");
            // Bytes 1 and 2 form the byte count; BitConverter uses machine byte order, so on a
            // little-endian host 0x10,0x00 gives 16.
            details.Add($"Number of bytes:       {BitConverter.ToUInt16(bytes.Skip(1).Take(2).ToArray(), 0)}");
            details.Add($"Number of packets:     {bytes[3]}");
            details.Add($"Max. response packets: {bytes[4]}");
            break;
        case 0x11:
            control_text = "CM_CTS";
            details.Add("Clear to send");
            details.Add($"Max. response packets: {bytes[1]}");
            details.Add($"Next packet number     {bytes[2]}");
            break;
        case 0x13:
            control_text = "CM_EndOfMsgACK";
            details.Add("End of Message Acknowledgement");
            details.Add($"Number of bytes:       {BitConverter.ToUInt16(bytes.Skip(1).Take(2).ToArray(), 0)}");
            details.Add($"Number of packets:     {bytes[3]}");
            break;
        case 0xFF:
            control_text = "Conn_Abort";
            details.Add("End of Message Acknowledgement");
            details.Add($"Abort reason:          {bytes[1]}");
            // Only the low two bits of byte 2 are shown, for example 0xFD & 0x03 = 1.
            details.Add($"Role of sender:        {bytes[2] & 0x03}");
            break;
        case 0x20:
            control_text = "CM_BAM";
            details.Add("Broadcast Announce Message");
            details.Add($"Number of bytes:       {BitConverter.ToUInt16(bytes.Skip(1).Take(2).ToArray(), 0)}");
            details.Add($"Number of packets:     {bytes[3]}");
            break;
        // Unknown control bytes still get the PGN line and the transport brush; the control value
        // is printed in decimal.
        default:
            control_text = $"unknown, control byte = {control}";
            break;
        }

        // Bytes 5 to 7 hold the referenced PGN, least significant byte first. For example,
        // 0xCA,0xFE,0x00 gives 0x00FECA, shown as 0x00FECA / 65226.
        var pgn = (uint)bytes[7] << 16 | (uint)bytes[6] << 8 | bytes[5];
        details.Add($"PGN:                   0x{pgn:X6} / {pgn}");
        return new J1939Message($"TP.{control_text}  PGN: 0x{pgn:X6} / {pgn}", details.ToArray(), TransportProtocolBrush);
    }

    private static J1939Message InterpretAddressClaim(byte address, byte[] bytes)
    {
        // The NAME is read as one 64-bit value from the array CreateReverseArray returns and split
        // into fields by DeviceName. BitConverter.ToUInt64 needs at least 8 bytes in that array.
        // The X8 format pads to eight hex digits and prints more when the value needs them.
        var name = BitConverter.ToUInt64(bytes.CreateReverseArray(), 0);
        var deviceName = new DeviceName(name);

        var details = new List<string> {
            $"NAME of CA:                0x{name:X8}",
            $"Identity Number:           {deviceName.IdentityNumber}",
            $"Manufacturer Code:         {deviceName.ManufacturerCode}",
            $"ECU Instance:              {deviceName.EcuInstance}",
            $"Function Instance:         {deviceName.FunctionInstance}",
            $"Function:                  {deviceName.Function}",
            $"Vehicle System:            {deviceName.VehicleSystem}",
            $"Vehicle System Instance:   {deviceName.VehicleSystemInstance}",
            $"Industry Group:            {deviceName.IndustryGroup}",
            $"Arbitrary Address Capable: {deviceName.ArbitraryAddressCapable}"
        };
        return new J1939Message($"AddressClaim for 0x{address:X2} / {address}", details.ToArray(), AddressClaimBrush);
    }

    private static J1939Message InterpretDataTransfer(byte[] bytes)
    {
        // Shorter data is reported in red with its hex dump instead of being decoded.
        if (bytes.Length < 8)
            return new J1939Message("DT Message data invalid: " + bytes.ToHexString(), null, InvalidMessageBrush);

        var cnt = bytes[0];
        // Byte 0 is the sequence number; every remaining byte, normally seven, is shown as payload
        // hex.
        var data = bytes.Skip(1).ToArray();

        var details = new List<string> {
            "Data Transfer (TP.DT)",
            $"Sequence Number: {cnt}",
            $"Data:            {data.ToHexString()}"
        };
        return new J1939Message($"TP.DT Sequence Number={bytes[0]}", details.ToArray(), TransportDataBrush);
    }

    private static J1939Message InterpretRequestPgn(byte[] bytes)
    {
        // A request must be exactly three bytes, the requested PGN least significant first. For
        // example, 0x00,0xEE,0x00 gives 0x00EE00 / 60928; any other length is shown in red.
        if (bytes.Length == 3)
        {
            var pgn = (uint)bytes[2] << 16 | (uint)bytes[1] << 8 | bytes[0];
            return new J1939Message($"Request PGN 0x{pgn:X6} / {pgn}", null, RequestPGNBrush);
        }
        return new J1939Message("RequestPgn Message data invalid: " + bytes.ToHexString(), null, InvalidMessageBrush);
    }

    private static J1939Message InterpretAck(byte[] bytes)
    {
        if (bytes.Length < 8)
            return new J1939Message("DT Message data invalid: " + bytes.ToHexString(), null, InvalidMessageBrush);

        var controlByte = bytes[0];
        // Only the control byte is decoded; values above 3 are printed in decimal as unknown.
        var controlBytesText = controlByte switch
        {
            0x00 => "Positive Acknowledgment",
            0x01 => "Negative Acknowledgment",
            0x02 => "Access Denied",
            0x03 => "Cannot Respond",
            _ => $"unknown, control byte = {controlByte}"
        };
      
        // No brush is passed, so Background is null and the row is shown white. The empty details
        // array yields an empty Details string.
        return new J1939Message("ACKM " + controlBytesText, Array.Empty<string>());
    }

    private static J1939Message InterpretDM1(byte[] bytes)
    {
        // Data that is not exactly 8 bytes keeps the DM1 colour but gets only a bare label and no
        // details; it is never handed to DM01Message.
        if (bytes.Length != 8)
            return new J1939Message("DM1", null, DM1Brush);

        var message = new DM01Message(bytes);
        string[] details = {
            $"Lamp status: 0x{message.LampState:X2}",
            $"Flash Lamp status: 0x{message.FlashLampState:X2}",
            $"SPN: 0x{message.Spn:X5} ({message.Spn})",
            $"FMI: 0x{message.Fmi:X2} ({message.Fmi})",
            $"Occurrence Count: {message.Count}"
        };
        return new J1939Message($"DM01 Spn: 0x{message.Spn:X5} Fmi: 0x{message.Fmi:X2}", details, DM1Brush);
    }

    private static J1939Message InterpretDM16(byte[] bytes)
    {
        var length = bytes[0];
        // Byte 0 is a length, and at most that many following bytes are shown, capped by what the
        // frame holds. A length of 10 in a 5-byte frame shows 4 bytes.
        var data = bytes.Skip(1).Take(Math.Min(length, bytes.Length - 1)).ToArray();
        return new J1939Message($"DM16 Length={length}, Data={data.ToHexString()}", null, DM16Brush);
    }

    private static J1939Message InterpretDM14(byte[] bytes)
    {
        // DM14Request.Parse decodes the fields; command and pointer type appear both as text from
        // its helpers and as hex.
        var request = DM14Request.Parse(bytes);
        var details = new List<string> {
            $"Length:    {request.Length}",
            $"Command:   {DM14Request.CommandToString(request.Command)}  (0x{request.Command:X2})",
            $"Type:      {DM14Request.PointerTypeToString(request.PointerType)}  (0x{request.PointerType:X2}",
            $"Address:   0x{request.Address:X8}",
            $"Extension: 0x{request.AddressExtension:X2}",
            $"Key:       0x{request.Key:X2}"
        };
        return new J1939Message($"DM14 {DM14Request.CommandToString(request.Command)}, Address: 0x{request.Address:X8}", details.ToArray(), DM14Brush);
    }

    private static J1939Message InterpretDM15(byte[] bytes)
    {
        var response = DM15Response.Parse(bytes);
        // Two sentinels print as N/A: an error indicator of 0x00FFFFFF and an EDCP extension of
        // 0xFF. Other values are shown in decimal.
        var edc = response.ErrorIndicator == 0x00FFFFFF ? "N/A" : $"{response.ErrorIndicator}";
        var edcp = response.EdpcExtension == 0xFF ? "N/A" : $"{response.EdpcExtension}";
        var details = new List<string> {
            $"Length:      {response.Length} Bytes/Objects",
            $"Status:      {DM15Response.StatusToString(response.Status)}  ({response.Status})",
            $"Error / EDC: {edc}",
            $"EDCP ext.:   {edcp}",
            $"Seed:        0x{response.Seed:X2}"
        };
        return new J1939Message($"DM15 {DM15Response.StatusToString(response.Status)}", details.ToArray(), DM15Brush);
    }
}
