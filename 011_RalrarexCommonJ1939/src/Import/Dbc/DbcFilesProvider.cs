/*
 * Finds the DBC file for a device's application firmware version. The constructor fixes one
 * directory, the subdirectory GetMostRecentDateTimeSubDirectory picks under the DBC path with
 * format yyyyMMdd, and creates it if absent. GetDbcFile parses the device version and each .dbc
 * file name with R600VFirmwareVersion, compares them, and returns null when any input is missing
 * or nothing matches.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.DefaultData;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.J1939.Import.Dbc;

public class DbcFilesProvider : IDbcFilesProvider
{
    private readonly DirectoryInfo _dbcDirectory;

    public DbcFilesProvider(IPathConfiguration pathConfiguration)
    {
        _dbcDirectory = SubDirectoryProvider.GetMostRecentDateTimeSubDirectory(pathConfiguration.DbcPath, "yyyyMMdd");
        if (_dbcDirectory != null && !_dbcDirectory.Exists) _dbcDirectory.Create();
    }

    public FileInfo GetDbcFile(J1939DeviceIdentity identity)
    {
        if (identity == null || _dbcDirectory == null) return null;

        if (identity.ApplicationFirmwareVersion.IsNullOrEmpty()) return null;
        var firmwareVersion = R600VFirmwareVersion.CreateFromString(identity.ApplicationFirmwareVersion);
        if (firmwareVersion == null) return null;

        var dbcFiles = _dbcDirectory.GetFiles("*.dbc");
        // Build numbers are ignored: a device at 2.5.7 matches any file parsing to the same type
        // with 2.5, and the first match GetFiles yields wins.
        foreach (var file in dbcFiles)
        {
            var firmwareVersionFromFile = R600VFirmwareVersion.CreateFromString(file.Name);
            if (firmwareVersionFromFile != null)
            {
                // compare only on firmware type, major und minor, without build version
                if (firmwareVersionFromFile.FirmwareType.Equals(firmwareVersion.FirmwareType) &&
                    firmwareVersionFromFile.Major == firmwareVersion.Major &&
                    firmwareVersionFromFile.Minor == firmwareVersion.Minor)
                {
                    return file;
                }
            }
        }

        // when we get here, we did not find a fitting file for import
        return null;
    }
}
