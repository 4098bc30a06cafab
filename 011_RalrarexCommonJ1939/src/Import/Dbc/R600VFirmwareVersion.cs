/*
 * Extracts a firmware type and a major.minor pair from a device version string or a file name, for
 * the providers to compare. CreateFromString fills a privately constructed instance and returns it
 * once both numbers are found. Every failure yields null, including caught exceptions, which are
 * logged at debug level.
 */
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.J1939.Import.Dbc;

public class R600VFirmwareVersion
{
    private static readonly ILogger Logger = Logging.Logger<R600VFirmwareVersion>.Create();

    public R600VFirmwareVersion(FirmwareType firmwareType, int major, int minor)
    {
        FirmwareType = firmwareType;
        Major = major;
        Minor = minor;
    }

    private R600VFirmwareVersion()
    {
    }

    public FirmwareType FirmwareType { get; set; }
    public int Major { get; set; }
    public int Minor { get; set; }

    public override string ToString()
    {
        return $"{FirmwareType}_{Major}.{Minor}";
    }

    /// <summary>
    /// Parses the four, or else three, characters after "R600V" as the firmware type, then takes the first two
    /// integers found after the prefix as major and minor. Returns null if fewer than two are
    /// found.
    /// </summary>
    public static R600VFirmwareVersion CreateFromString(string firmwareVersion)
    {
        var foundMajor = false;
        try
        {
            var version = new R600VFirmwareVersion();
            var typeStart = firmwareVersion.IndexOf("R600V", StringComparison.Ordinal) + "R600V".Length;
            var typeLength = 4;
            FirmwareType firmwareType;
            // The four-character type is tried first. If the string is too short or those
            // characters do not parse as a FirmwareType, three characters are tried. A string too
            // short even for that throws, and the catch below turns it into null.
            if (firmwareVersion.Length < typeStart + typeLength ||
                !Enum.TryParse(firmwareVersion.Substring(typeStart, typeLength), out firmwareType))
            {
                typeLength = 3;
                if (!Enum.TryParse(firmwareVersion.Substring(typeStart, typeLength), out firmwareType))
                    return null;
            }

            version.FirmwareType = firmwareType;

            // Splitting on comma, dash, underscore and dot turns e.g. _2.5.dbc into an empty
            // token, 2, 5 and dbc; non-numeric tokens are skipped, so major is 2 and minor is 5.
            var splits = firmwareVersion.Substring("R600V".Length + typeLength,
                firmwareVersion.Length - ("R600V".Length + typeLength)).Split(',', '-', '_', '.');

            foreach (var t in splits)
            {
                if (int.TryParse(t, out var number))
                {
                    if (foundMajor)
                    {
                        version.Minor = number;
                        return version;
                    }

                    version.Major = number;
                    foundMajor = true;
                }
            }

            return null;
        }
        catch (Exception e)
        {
            Logger.Debug(e, "Error while parsing firmware from string");
            return null;
        }
    }
}
