/*
 * Reads a device's serial number through a custom command (254, identifier 9) and returns the
 * bytes before the first zero byte. A null or empty response is returned unchanged.
 */
using System;
using System.Linq;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;

namespace Ralrarex.Common.Flex.Devices.ConfigBus;

public static class ConfigBusApplicationLayerExtensions
{
    public static byte[] ReadSerialNumber(this IConfigBusApplicationLayer applicationLayer)
    {
        var response = applicationLayer.SendCustomCommand(254, 9, []);

        if (response is null || response.Length == 0)
            return response;

        // If the response has no zero byte, the whole response is returned. For example, [0x41,
        // 0x42, 0x00, 0x00] becomes [0x41, 0x42].
        var nullTerminatorIndex = Array.IndexOf(response, (byte)0);
        if (nullTerminatorIndex == -1)
            return response;

        return response.Take(nullTerminatorIndex).ToArray();
    }
}
