using System.ComponentModel;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Program-side NMT state; Unknown is the zero default until a state is seen.
/// </summary>
public enum NmtState
{
    [Description("Unknown")]
    Unknown = 0,

    /// <summary>
    /// Device boot phase
    /// </summary>
    [Description("Initialization")]
    Initialization = 1,

    /// <summary>
    /// no messages of type PDO
    /// </summary>
    [Description("Pre-operational")]
    PreOperational = 2,

    /// <summary>
    /// all messages types are available
    /// </summary>
    [Description("Operational")]
    Operational = 3,

    /// <summary>
    /// All application communication is stopped.
    /// Only NMT messages may be processed by the node.
    /// </summary>
    [Description("Stopped")]
    Stopped = 4
}
