/*
 * Holds the messages of one parsed DBC file, copied into an array when constructed, and gathers
 * the signals of its transmit messages.
 */
using Ralrarex.Common.J1939.Signals;
using DbcParserLib;
using DbcParserLib.Model;

namespace Ralrarex.Common.J1939.Import.Dbc;

public class DbcContent : IDbcContent
{
    public DbcContent(IEnumerable<Message> dbcMessages)
    {
        DbcMessages = dbcMessages.ToArray();
    }

    public ICollection<Message> DbcMessages { get; }

    public ICollection<Signal> GetAllSignalsFromDbcFile()
    {
        var returnValues = new List<Signal>();
        // Multiplexed signals are dropped; every other signal of each message from
        // GetTransmitMessages is kept.
        foreach (var message in DbcMessages.GetTransmitMessages())
            returnValues.AddRange(
                message.Signals.Where(signal => signal.MultiplexingInfo().Role != MultiplexingRole.Multiplexed));

        return returnValues;
    }
}
