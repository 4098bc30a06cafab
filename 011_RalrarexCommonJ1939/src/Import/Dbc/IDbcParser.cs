/*
 * Loads a DBC file by its file name and returns its parsed content.
 */
namespace Ralrarex.Common.J1939.Import.Dbc;

public interface IDbcParser
{
    IDbcContent LoadDbcFile(string fileName);
}
