using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Reads the help content shipped in Assets/Help (links.json, manuals.json, faq.json); a missing
/// file gives no entries.
/// </summary>
internal static class HelpContent
{
    public const string FolderName = "Help";

    public static List<T> Read<T>(string assetsPath, string fileName)
    {
        var file = Path.Combine(assetsPath, FolderName, fileName);
        return File.Exists(file) ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(file)) ?? new List<T>() : new List<T>();
    }
}
