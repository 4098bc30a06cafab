using DbcParserLib.Model;

namespace Ralrarex.Common.J1939.Signals;

public static class DbcMessageExtensions
{
    /// <summary>
    /// Node name a DBC file gives a message that no node sends.
    /// </summary>
    private const string NoTransmitter = "Vector__XXX";

    /// <summary>
    /// The messages a node of the file sends: those a device puts on the bus, whose signals it
    /// delivers.
    /// </summary>
    public static IEnumerable<Message> GetTransmitMessages(this IEnumerable<Message> messages)
    {
        return messages.Where(message => !string.IsNullOrEmpty(message.Transmitter) && message.Transmitter != NoTransmitter);
    }
}
