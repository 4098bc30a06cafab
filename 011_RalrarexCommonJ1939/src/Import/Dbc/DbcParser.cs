/*
 * Loads a DBC file through DbcParserLib into DbcContent; any failure is rethrown as a plain
 * Exception carrying only the original message.
 */
using DbcParserLib;

namespace Ralrarex.Common.J1939.Import.Dbc;

public class DbcParser : IDbcParser
{
    public IDbcContent LoadDbcFile(string fileName)
    {
        try
        {
            return new DbcContent(Parser.ParseFromPath(fileName).Messages);
        }
        catch (Exception e)
        {
            throw new Exception($"Could not pars dbc file: {e.Message}");
        }
    }
}
