using Ralrarex.Common.Configuration;
using Ralrarex.Common.UserManagement;

namespace Ralrarex.Ui.Services.OfflineLogin;

/// <summary>
/// The offline login tokens are the XML files in the folder OfflineLogin of the data folder.
/// </summary>
public class OfflineTokenInfo : IOfflineTokenInfo
{
    public const string FolderName = "OfflineLogin";

    private readonly DirectoryInfo _folder;

    public OfflineTokenInfo(IPathConfiguration pathConfiguration)
    {
        _folder = new DirectoryInfo(Path.Combine(pathConfiguration.DataPath, FolderName));
    }

    public bool TokenExists()
    {
        return GetOfflineTokens().Length > 0;
    }

    public FileInfo[] GetOfflineTokens()
    {
        _folder.Refresh();
        return _folder.Exists ? _folder.GetFiles("*.xml", SearchOption.TopDirectoryOnly) : new FileInfo[0];
    }
}
