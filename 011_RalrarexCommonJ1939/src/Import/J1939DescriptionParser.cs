/*
 * Loads whichever of a device's SPN JSON and DBC files exist through the injected parsers and
 * pairs the results in a J1939Description.
 */
using System.IO;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.J1939.Import.Spn;

namespace Ralrarex.Common.J1939.Import;

public class J1939DescriptionParser : IJ1939DescriptionParser
{
    private readonly IDbcParser _dbcParser;
    private readonly ISpnFileParser _spnFileParser;

    public J1939DescriptionParser(IDbcParser dbcParser, ISpnFileParser spnFileParser)
    {
        _dbcParser = dbcParser;
        _spnFileParser = spnFileParser;
    }

    public J1939Description ParseDescription(FileInfo spnFile, FileInfo dbcFile)
    {
        // Null only when neither file exists; a null FileInfo counts as absent, and parser
        // exceptions pass through.
        if (spnFile?.Exists != true && dbcFile?.Exists != true)
        {
            return null;
        }

        var spnContent = spnFile?.Exists == true ? _spnFileParser.LoadSpnFile(spnFile.FullName) : null;
        var dbcContent = dbcFile?.Exists == true ? _dbcParser.LoadDbcFile(dbcFile.FullName) : null;

        return new J1939Description(spnContent, dbcContent);
    }
}
