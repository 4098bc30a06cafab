using System.IO;

namespace Ralrarex.Common.J1939.Import;

public interface IJ1939DescriptionParser
{
    /// <summary>
    /// Reads a device's SPN file and DBC file into one description; either file may be missing.
    /// </summary>
    J1939Description ParseDescription(FileInfo spnFile, FileInfo dbcFile);
}
