using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ralrarex.Visuals.Utils;

public static class FirmwareHelper
{
    /// <summary>
    /// Pairs each matching file with the part of its name that matches firmwarePattern, and returns
    /// the pair whose version sorts first in descending order. Returns default, with a null version and
    /// file, when the folder is missing or no file matches.
    /// </summary>
    public static (string Version, FileInfo Info) GetLatestUpdate(string firmwareDirectoryPath,
        string firmwareFileFormat, string firmwarePattern)
    {
        return GetAvailableFirmwareFiles(firmwareDirectoryPath, firmwareFileFormat)
            .Select(x => ExtractVersion(x, firmwarePattern))
            .OrderByDescending(s => s.Version)
            .FirstOrDefault();
    }

    /// <summary>
    /// A missing folder yields an empty sequence instead of an exception. firmwareFileFormat is a
    /// search pattern passed to GetFiles.
    /// </summary>
    public static IEnumerable<FileInfo> GetAvailableFirmwareFiles(string firmwareDirectoryPath,
        string firmwareFileFormat)
    {
        var directoryInfo = new DirectoryInfo(firmwareDirectoryPath);

        if (!directoryInfo.Exists)
        {
            return Enumerable.Empty<FileInfo>();
        }

        return directoryInfo.GetFiles(firmwareFileFormat);
    }

    static (string Version, FileInfo Info) ExtractVersion(FileInfo info, string firmwarePattern)
    {
        return (ExtractVersionFromString(info.Name, firmwarePattern), info);
    }

    public static string ExtractVersionFromString(string version, string firmwarePattern)
    {
        // Returns the first regex match. When nothing matches, it returns an empty string rather
        // than null.
        return Regex.Match(version, firmwarePattern).ToString();
    }
}
