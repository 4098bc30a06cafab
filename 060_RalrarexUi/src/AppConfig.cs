using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Ui;

/// <summary>
/// The program's own stored settings (kept by the configuration service).
/// </summary>
[Guid("2B8D5C71-94E3-4F0A-B6D2-7A1E5C3F9D48")]
public class AppConfig : IConfigurationObject
{
    /// <summary>
    /// The welcome dialog shows after the first login only.
    /// </summary>
    public bool ShowWelcomeDialog { get; set; } = true;
}
