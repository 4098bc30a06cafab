using System;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ixxat.Vci4.Bal.Can;

namespace Ralrarex.Plugins.Devices.Ixxat;

/// <summary>
/// Dispose and OnLoaded are empty because the plug-in holds no resources and needs no start-up
/// work.
/// </summary>
public class Plugin : IPlugin, IDisposable
{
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

/// <summary>
/// Extension methods that translate between the host's BaudRate values and the adapter driver's
/// CanBitrate timing settings.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Throws ArgumentOutOfRangeException for any BaudRate outside the nine listed speeds; there is
    /// no fallback value.
    /// </summary>
    public static CanBitrate ConvertToBitRate(this BaudRate baudRate)
    {
        return baudRate switch
        {
            BaudRate.Baud10Kbps => CanBitrate.Cia10KBit,
            BaudRate.Baud20Kbps => CanBitrate.Cia20KBit,
            BaudRate.Baud50Kbps => CanBitrate.Cia50KBit,
            BaudRate.Baud100Kbps => CanBitrate._100KBit,
            BaudRate.Baud125Kbps => CanBitrate.Cia125KBit,
            BaudRate.Baud250Kbps => CanBitrate.Cia250KBit,
            BaudRate.Baud500Kbps => CanBitrate.Cia500KBit,
            BaudRate.Baud800Kbps => CanBitrate.Cia800KBit,
            BaudRate.Baud1Mbps => CanBitrate.Cia1000KBit,
            _ => throw new ArgumentOutOfRangeException(nameof(baudRate), baudRate, null)
        };
    }

    /// <summary>
    /// Matches on Bittime alone, so any CanBitrate whose Bittime equals a listed setting maps back
    /// to that speed; unknown timings throw.
    /// </summary>
    public static BaudRate ConvertToBaudRate(this CanBitrate canBitRate)
    {
        if (canBitRate.Bittime == CanBitrate.Cia10KBit.Bittime)
        {
            return BaudRate.Baud10Kbps;
        }

        if (canBitRate.Bittime == CanBitrate.Cia20KBit.Bittime)
        {
            return BaudRate.Baud20Kbps;
        }

        if (canBitRate.Bittime == CanBitrate.Cia50KBit.Bittime)
        {
            return BaudRate.Baud50Kbps;
        }

        if (canBitRate.Bittime == CanBitrate._100KBit.Bittime)
        {
            return BaudRate.Baud100Kbps;
        }

        if (canBitRate.Bittime == CanBitrate.Cia125KBit.Bittime)
        {
            return BaudRate.Baud125Kbps;
        }

        if (canBitRate.Bittime == CanBitrate.Cia250KBit.Bittime)
        {
            return BaudRate.Baud250Kbps;
        }
        
        if (canBitRate.Bittime == CanBitrate.Cia500KBit.Bittime)
        {
            return BaudRate.Baud500Kbps;
        }

        if (canBitRate.Bittime == CanBitrate.Cia800KBit.Bittime)
        {
            return BaudRate.Baud800Kbps;
        }

        if (canBitRate.Bittime == CanBitrate.Cia1000KBit.Bittime)
        {
            return BaudRate.Baud1Mbps;
        }

        throw new ArgumentOutOfRangeException(nameof(canBitRate));
    }
}
