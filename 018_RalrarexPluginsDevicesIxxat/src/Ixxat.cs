/*
 * Adapts the Ixxat VCI4 library to the plugin host. Plugin reports fixed identity and version
 * values. Utils converts between the host's BaudRate enum and the library's CanBitrate. The two
 * extension methods are inverses for the nine mapped rates, so a value converted by
 * ConvertToBitRate converts back to the same value through ConvertToBaudRate. Both methods throw
 * ArgumentOutOfRangeException for anything outside those nine rates.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ixxat.Vci4.Bal.Can;

namespace Ralrarex.Plugins.Devices.Ixxat;

public class Plugin : IPlugin, IDisposable
{
    /// <summary>
    /// The unique name is a literal here, while the display name comes from Constants, so changing
    /// one does not change the other.
    /// </summary>
    public string PluginUniqueName => "Ixxat VCI4";

    public string PluginDisplayName => Constants.DefaultDeviceName;

    public int PluginMajorVersion => 1;

    public int PluginMinorVersion => 0;

    public void Dispose()
    {
    }

    public void OnLoaded()
    {
    }
}

public static class Utils
{
    /// <summary>
    /// The CiA bit rates, the ones a channel offers.
    /// </summary>
    public static IEnumerable<BaudRate> CiaBaudRates { get; } = new[]
    {
        BaudRate.BaudRate10, BaudRate.BaudRate20, BaudRate.BaudRate50, BaudRate.BaudRate125, BaudRate.BaudRate250,
        BaudRate.BaudRate500, BaudRate.BaudRate800, BaudRate.BaudRate1000
    };

    public static CanBitrate ConvertToBitRate(this BaudRate baudRate)
    {
        // Maps each of the nine known BaudRate values one-to-one, so BaudRate250 gives Cia250KBit.
        // Any other value, such as an undefined integer cast to BaudRate, throws.
        return baudRate switch
        {
            BaudRate.BaudRate10 => CanBitrate.Cia10KBit,
            BaudRate.BaudRate20 => CanBitrate.Cia20KBit,
            BaudRate.BaudRate50 => CanBitrate.Cia50KBit,
            BaudRate.BaudRate100 => CanBitrate._100KBit,
            BaudRate.BaudRate125 => CanBitrate.Cia125KBit,
            BaudRate.BaudRate250 => CanBitrate.Cia250KBit,
            BaudRate.BaudRate500 => CanBitrate.Cia500KBit,
            BaudRate.BaudRate800 => CanBitrate.Cia800KBit,
            BaudRate.BaudRate1000 => CanBitrate.Cia1000KBit,
            _ => throw new ArgumentOutOfRangeException(nameof(baudRate), baudRate, null)
        };
    }

    public static BaudRate ConvertToBaudRate(this CanBitrate canBitRate)
    {
        // Matches on Bittime alone, checking in ascending rate order and returning the first hit.
        // Cia250KBit fails the first five checks and returns BaudRate250 at the sixth.
        if (canBitRate.Bittime == CanBitrate.Cia10KBit.Bittime)
        {
            return BaudRate.BaudRate10;
        }

        if (canBitRate.Bittime == CanBitrate.Cia20KBit.Bittime)
        {
            return BaudRate.BaudRate20;
        }

        if (canBitRate.Bittime == CanBitrate.Cia50KBit.Bittime)
        {
            return BaudRate.BaudRate50;
        }

        if (canBitRate.Bittime == CanBitrate._100KBit.Bittime)
        {
            return BaudRate.BaudRate100;
        }

        if (canBitRate.Bittime == CanBitrate.Cia125KBit.Bittime)
        {
            return BaudRate.BaudRate125;
        }

        if (canBitRate.Bittime == CanBitrate.Cia250KBit.Bittime)
        {
            return BaudRate.BaudRate250;
        }
        
        if (canBitRate.Bittime == CanBitrate.Cia500KBit.Bittime)
        {
            return BaudRate.BaudRate500;
        }

        if (canBitRate.Bittime == CanBitrate.Cia800KBit.Bittime)
        {
            return BaudRate.BaudRate800;
        }

        if (canBitRate.Bittime == CanBitrate.Cia1000KBit.Bittime)
        {
            return BaudRate.BaudRate1000;
        }

        // A CanBitrate whose Bittime matches none of the nine mapped rates ends here.
        throw new ArgumentOutOfRangeException(nameof(canBitRate));
    }
}
