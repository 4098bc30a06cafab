/*
 * Loads an SPN file by its file name and returns its parsed content.
 */
namespace Ralrarex.Common.J1939.Import.Spn;

public interface ISpnFileParser
{
    ISpnFileContent LoadSpnFile(string fileName);
}
