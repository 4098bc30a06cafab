namespace Ralrarex.Ui.Models;

/// <summary>
/// Name, maker and version of the program.
/// </summary>
public interface ISoftwareInfo
{
    string CompanyName { get; }

    string Name { get; }

    string Description { get; }

    /// <summary>
    /// The version as released, with a pre-release part after a hyphen, e.g. "2.1.0-beta.3".
    /// </summary>
    string ProductVersion { get; }

    /// <summary>
    /// The variant of the program (appSettings.json's FeatureConfiguration).
    /// </summary>
    string FeatureConfiguration { get; }

    string Copyright { get; }
}
