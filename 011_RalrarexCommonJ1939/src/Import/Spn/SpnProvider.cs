/*
 * Finds the SPN JSON file for a device's application firmware version. The constructor fixes one
 * directory, the subdirectory GetMostRecentDateTimeSubDirectory picks under the SPN path with
 * format yyyyMMdd, and creates it if absent. GetSpnFile parses the device version and each .json
 * file name with R600VFirmwareVersion and returns the first file whose type, major and minor
 * agree, or null.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.DefaultData;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.J1939.Import.Spn;

public class SpnProvider : ISpnFileProvider
{
    private readonly DirectoryInfo _jsonDirectory;

    public SpnProvider(IPathConfiguration pathConfiguration)
    {
        _jsonDirectory = SubDirectoryProvider.GetMostRecentDateTimeSubDirectory(pathConfiguration.SpnPath, "yyyyMMdd");
        if (_jsonDirectory != null && !_jsonDirectory.Exists) _jsonDirectory.Create();
    }

    public FileInfo GetSpnFile(J1939DeviceIdentity identity)
    {
        if (identity == null || _jsonDirectory == null) return null;

        if (identity.ApplicationFirmwareVersion.IsNullOrEmpty()) return null;
        var firmwareVersion = R600VFirmwareVersion.CreateFromString(identity.ApplicationFirmwareVersion);
        if (firmwareVersion == null)
        {
            return null;
        }

        var jsonFiles = _jsonDirectory.GetFiles("*.json");
        foreach (var file in jsonFiles)
        {
            // Names lacking a parsable version are skipped; build numbers are ignored, so a device
            // at 2.5.7 matches any file parsing to the same type with 2.5.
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
