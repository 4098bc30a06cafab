namespace Ralrarex.Common.J1939.Signals;

/// <summary>
/// Per DBC file, the messages whose parameter group a device parameter sets: each message name with
/// the SPN of the variable holding its PGN, and the SPN of the variable holding the destination
/// address of its PDU1 messages (null when the device has none).
/// </summary>
public class DbcMessageInfo(string dbcFileName, IEnumerable<(string MessageName, int PgnSpn)> dbcMessageInfos,
    int? destinationAddressSpn)
{
    public string DbcFileName { get; } = dbcFileName;

    public IEnumerable<(string MessageName, int PgnSpn)> DbcMessageInfos { get; } = dbcMessageInfos;

    public int? DestinationAddressSpn { get; } = destinationAddressSpn;
}

/// <summary>
/// The DBC files whose message PGNs follow device parameters. The files and SPNs of the devices are
/// not in this tree, so the table holds no entry and no message is re-targeted.
/// </summary>
public static class VariablePgnMappings
{
    public static IReadOnlyList<DbcMessageInfo> DbcMessageInfos { get; } = new List<DbcMessageInfo>();
}
