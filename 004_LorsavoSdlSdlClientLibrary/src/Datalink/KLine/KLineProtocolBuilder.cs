/*
 * Serializes a Request into a K-Line frame. The frame is a format byte selecting physical or
 * functional addressing, then target, source, length and data, then a checksum. The checksum is
 * the byte sum of everything before it, wrapping modulo 256.
 */
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.KLine;

internal static class KLineProtocolBuilder
{
    private const byte AddressModePhysical = 0b10000000;
    private const byte AddressModeFunctional = 0b11000000;

    public static byte[] BuildFromRequest(Request request)
    {
        var message = new List<byte>();

        if (request.TargetAddressType == TargetAddressType.Physical)
            message.Add(AddressModePhysical);
        else
            message.Add(AddressModeFunctional);

        message.Add((byte)request.TargetAddress);
        message.Add((byte)request.SourceAddress);
        // Length is cast to a single byte and the format byte's low six bits stay zero, so no
        // length extension is written.
        message.Add((byte)request.Length);
        message.AddRange(request.Data);

        byte checksum = message.Aggregate<byte, byte>(0, (current, b) => (byte)(current + b));
        message.Add(checksum);

        return message.ToArray();
    }
}
