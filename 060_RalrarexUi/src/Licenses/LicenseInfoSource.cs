/*
 * Gives a fixed list of the shipped packages. Info builds each entry from a package name, a
 * licence name, a source and the resource name of the licence text, which one of the two constants
 * supplies, so packages under one licence share one text.
 */
using System.Collections.Generic;
using Ralrarex.Common.Licensing;

namespace Ralrarex.Ui.Licenses;

/// <summary>
/// The third-party packages the program ships, each with the name of its licence text, an embedded
/// resource of this assembly.
/// </summary>
public class LicenseInfoSource : ILicenseInfoSource
{
    /// <summary>
    /// These are resource names, so LicenseText carries a name to look the text up by, not the text
    /// itself.
    /// </summary>
    private const string Mit = "Ralrarex.Ui.Licenses.MIT.txt";
    private const string Apache = "Ralrarex.Ui.Licenses.Apache-2.0.txt";

    /// <summary>
    /// Built once per instance in the initializer; the getter hands out the same array each time.
    /// </summary>
    public IEnumerable<OpenSourceLicenseInfo> LicenseInfos { get; } = new[]
    {
        Info("Autofac", "MIT", "https://github.com/autofac/Autofac", Mit),
        Info("Caliburn.Micro", "MIT", "https://github.com/Caliburn-Micro/Caliburn.Micro", Mit),
        Info("CsvHelper", "Apache-2.0", "https://github.com/JoshClose/CsvHelper", Apache),
        Info("log4net", "Apache-2.0", "https://github.com/apache/logging-log4net", Apache),
        Info("Microsoft.Identity.Client", "MIT", "https://github.com/AzureAD/microsoft-authentication-library-for-dotnet", Mit),
        Info("morelinq", "Apache-2.0", "https://github.com/morelinq/MoreLINQ", Apache),
        Info("Newtonsoft.Json", "MIT", "https://github.com/JamesNK/Newtonsoft.Json", Mit),
        Info("Nito.AsyncEx", "MIT", "https://github.com/StephenCleary/AsyncEx", Mit),
        Info("System.Reactive", "MIT", "https://github.com/dotnet/reactive", Mit),
    };

    private static OpenSourceLicenseInfo Info(string component, string license, string source, string text)
    {
        return new OpenSourceLicenseInfo { ComponentName = component, LicenseName = license, Source = source, LicenseText = text };
    }
}
