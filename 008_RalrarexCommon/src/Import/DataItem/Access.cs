using System.ComponentModel;

namespace Ralrarex.Common.Import.DataItem;

/// <summary>
/// Unknown is zero, so an unset value reads as Unknown. The descriptions are the display texts.
/// </summary>
public enum Access
{
    [Description("Unknown")]
    Unknown = 0,
    [Description("Constant")]
    Constant,
    [Description("Read-only")]
    ReadOnly,
    [Description("Write-only")]
    WriteOnly,
    [Description("Read/Write")]
    ReadWrite,
    /// <summary>
    /// The device's firmware does not support the item.
    /// </summary>
    [Description("Unsupported")]
    Unsupported,
    /// <summary>
    /// Process data: read or written cyclically, not by ISDU.
    /// </summary>
    [Description("Read cyclic")]
    ReadCyclic,
    [Description("Write cyclic")]
    WriteCyclic,
    /// <summary>
    /// CANopen and Flex items that trigger an action on the device when written.
    /// </summary>
    [Description("Trigger (indexing)")]
    TriggerIndexing,
    [Description("Trigger (object)")]
    TriggerObject,
}
