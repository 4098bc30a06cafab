/*
 * Exposes the messages loaded from a DBC file and a query that returns every signal in that file.
 */
using DbcParserLib.Model;
using System.Collections.Generic;

namespace Ralrarex.Common.J1939.Import.Dbc;

public interface IDbcContent
{
    ICollection<Message> DbcMessages { get; }

    ICollection<Signal> GetAllSignalsFromDbcFile();
}
