using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Keeps the folder last used for each kind of file (export, import, ...) in the configuration; a
/// kind never used gives none.
/// </summary>
public class LastUsedPathsService : ILastUsedPathsService
{
    private readonly IConfigurationService _configurationService;

    public LastUsedPathsService(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    public string GetPath(string key)
    {
        return _configurationService.GetConfig<LastUsedPaths>().Paths.TryGetValue(key, out var path) ? path : null;
    }

    public void SetPath(string key, string path)
    {
        var paths = _configurationService.GetConfig<LastUsedPaths>();
        paths.Paths[key] = path;
        _configurationService.SetConfig(paths);
    }

    [Guid("A3E85D16-2C7F-4B90-9D14-6F0B8E3C5A72")]
    public class LastUsedPaths : IConfigurationObject
    {
        public Dictionary<string, string> Paths { get; set; } = new Dictionary<string, string>();
    }
}
