using System;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Services.Update;
using Ralrarex.Ui.Models;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Asks the backend for the update info of the program's variant: a text whose first line is the
/// newest version and whose second line, if any, is where its installer is. An update is available
/// when that version is newer than the running one.
/// </summary>
public class UpdateService : IUpdateService
{
    private readonly IProcessRunner _processRunner;
    private readonly ISoftwareInfo _softwareInfo;
    private readonly IUpdateClient _updateClient;

    public UpdateService(IUpdateClient updateClient, ISoftwareInfo softwareInfo, IProcessRunner processRunner)
    {
        _updateClient = updateClient;
        _softwareInfo = softwareInfo;
        _processRunner = processRunner;
    }

    public async Task<UpdateInfo> CheckForUpdates()
    {
        var file = await _updateClient.GetUpdateInfo(_softwareInfo.FeatureConfiguration);
        var lines = File.ReadAllLines(file.FullName).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        file.Delete();

        var version = lines.FirstOrDefault();
        return new UpdateInfo
        {
            Version = version,
            UpdateAvailable = ParseVersion(version) > ParseVersion(_softwareInfo.ProductVersion),
            InstallerUri = lines.Skip(1).FirstOrDefault()
        };
    }

    /// <summary>
    /// Opens the installer's address; the installer replaces the program once it has closed.
    /// </summary>
    public Task RunUpdate(UpdateInfo updateInfo)
    {
        if (!string.IsNullOrEmpty(updateInfo?.InstallerUri))
        {
            _processRunner.RunProcess(updateInfo.InstallerUri);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// The version's numbers, without a pre-release part after a hyphen.
    /// </summary>
    private static Version ParseVersion(string version)
    {
        return Version.TryParse(version?.Split('-', '+')[0], out var parsed) ? parsed : new Version(0, 0);
    }
}
