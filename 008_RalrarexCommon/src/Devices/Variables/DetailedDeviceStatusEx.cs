using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// Reads an entry of an IO-Link device's detailed device status: three octets, the event
/// qualifier (bits 7-6 mode, bits 5-4 type) and the event code; all zeros is no event.
/// </summary>
public static class DetailedDeviceStatusEx
{
    private static readonly string[] Types = { "Event", "Notification", "Warning", "Error" };
    private static readonly string[] Modes = { "reserved", "single shot", "disappears", "appears" };

    /// <summary>
    /// True for the detailed device status array and its entries.
    /// </summary>
    public static bool IsDetailedDeviceStatus(this ISensorVariable variable)
    {
        return variable?.Item is DetailedDeviceStatusItem || variable?.Item?.ParentItem is DetailedDeviceStatusItem;
    }

    /// <summary>
    /// E.g. "Warning 0x8CA0", or "No event".
    /// </summary>
    public static string GetDetailedDeviceStatusName(this ISensorVariable variable)
    {
        return Decode(variable) is { } entry ? $"{Types[entry.Type]} 0x{entry.Code:X4}" : "No event";
    }

    /// <summary>
    /// E.g. "Event 0x8CA0: warning, appears", or "No event".
    /// </summary>
    public static string GetDetailedDeviceStatusDescription(this ISensorVariable variable)
    {
        return Decode(variable) is { } entry
            ? $"Event 0x{entry.Code:X4}: {Types[entry.Type].ToLowerInvariant()}, {Modes[entry.Mode]}"
            : "No event";
    }

    private static (int Mode, int Type, int Code)? Decode(ISensorVariable variable)
    {
        if (variable is not ISensorVariable<byte[]> { Value: { Length: >= 3 } bytes } || (bytes[0] | bytes[1] | bytes[2]) == 0)
        {
            return null;
        }

        return (bytes[0] >> 6, (bytes[0] >> 4) & 0x3, (bytes[1] << 8) | bytes[2]);
    }
}
