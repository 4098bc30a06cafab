using System.Reflection;
using Ralrarex.Common.App;

namespace Ralrarex.Ui.Models;

/// <summary>
/// Reads the program's name, maker and version from the attributes of its assembly.
/// </summary>
public class SoftwareInfo : ISoftwareInfo
{
    private readonly Assembly _assembly = typeof(SoftwareInfo).Assembly;
    private readonly AppSettings _appSettings;

    public SoftwareInfo(AppSettings appSettings)
    {
        _appSettings = appSettings;
    }

    public string CompanyName => _assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;

    public string Name => _assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;

    public string Description => _assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;

    public string ProductVersion => _assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                                    ?? _assembly.GetName().Version?.ToString();

    public string FeatureConfiguration => _appSettings.GetAppSetting(nameof(FeatureConfiguration));

    public string Copyright => _assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
}
