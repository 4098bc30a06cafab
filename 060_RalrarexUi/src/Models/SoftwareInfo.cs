using System.Diagnostics;
using Ralrarex.Common.App;

namespace Ralrarex.Ui.Models;

/// <summary>
/// The program's name, maker and version, as its file states them; the variant from the settings.
/// </summary>
public class SoftwareInfo : ISoftwareInfo
{
    private readonly AppSettings _appSettings;
    private readonly FileVersionInfo _versionInfo = FileVersionInfo.GetVersionInfo(typeof(SoftwareInfo).Assembly.Location);

    public SoftwareInfo(AppSettings appSettings)
    {
        _appSettings = appSettings;
    }

    public string CompanyName => _versionInfo.CompanyName;

    public string Name => _versionInfo.ProductName;

    public string Description => _versionInfo.FileDescription;

    public string ProductVersion => _versionInfo.ProductVersion?.Split('+')[0];

    public string FeatureConfiguration => _appSettings.GetAppSetting(nameof(FeatureConfiguration));

    public string Copyright => _versionInfo.LegalCopyright;
}
