/*
 * Base for firmware update checkers. Subclasses set the file format, the version pattern and
 * FirmwareSearchPath, then call CheckUpdateAvailability with a master's info. That method extracts
 * the current version with the pattern and takes the first file from FirmwareHelper's descending
 * sort. It reports an update only when that file's version is newer than the current one.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Utils;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.Utils;

public abstract class FirmwareUpdateCheckerBase : IFirmwareUpdateChecker
{
    protected static readonly ILogger Logger = Logger<FirmwareUpdateCheckerBase>.Create();

    protected string _firmwareFileFormat;

    protected string _firmwarePattern;

    public string FirmwareSearchPath { get; set; }

    public abstract Task<FirmwareUpdateInfo> IsUpdateAvailable(IDevice device);

    public abstract bool CanUpdate(IDevice device);

    protected FirmwareUpdateInfo CheckUpdateAvailability(IMasterInfo masterInfo)
    {
        var returnValue = new FirmwareUpdateInfo();

        returnValue.CurrentVersion = FirmwareHelper.ExtractVersionFromString(masterInfo.Version, _firmwarePattern);

        var (newVersion, foundFile) =
            FirmwareHelper.GetLatestUpdate(FirmwareSearchPath, _firmwareFileFormat, _firmwarePattern);

        if (!string.IsNullOrEmpty(newVersion) && foundFile != null)
        {
            // Only the file's version has its hyphens turned into dots, so a name part like 1-3-0
            // becomes 1.3.0, which System.Version can parse.
            var version = newVersion.Replace("-", ".");

            // Example: current 1.2.0 and file version 1.3.0 compare as newer, so UpdateAvailable,
            // UpdateVersion and File are set. Otherwise the result carries only CurrentVersion.
            if (VersionIsNewer(version, returnValue.CurrentVersion))
            {
                returnValue.UpdateAvailable = true;
                returnValue.UpdateVersion = version;
                returnValue.File = foundFile.FullName;
            }
        }

        return returnValue;
    }

    protected bool VersionIsNewer(string foundVersion, string currentVersion)
    {
        // An empty version on either side means no update is reported, rather than a parse
        // exception.
        if (foundVersion.IsNullOrEmpty() || currentVersion.IsNullOrEmpty())
        {
            return false;
        }

        // System.Version needs at least major.minor in numeric form, and the constructor throws on
        // any other text.
        var version = new Version(foundVersion);
        var foundVersionVersion = new Version(currentVersion);

        return version > foundVersionVersion;
    }
}
