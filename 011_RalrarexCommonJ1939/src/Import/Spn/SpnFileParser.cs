/*
 * Reads a whole JSON file as a SpnDescription array; any read or parse failure is rethrown as an
 * Exception keeping the original as inner exception.
 */
using Newtonsoft.Json;

namespace Ralrarex.Common.J1939.Import.Spn;

public class SpnFileParser : ISpnFileParser
{
    public ISpnFileContent LoadSpnFile(string fileName)
    {
        try
        {
            return new SpnFileContent(
                JsonConvert.DeserializeObject<SpnDescription[]>(File.ReadAllText(fileName)));
        }
        catch (Exception e)
        {
            throw new Exception($"Could not parse json file: {e.Message}", e);
        }
    }
}
