using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// The description files (*.eds) in the Eds folder of the program's assets and its sub-folders.
/// </summary>
public class EdsFilesProvider : IEdsFilesProvider
{
    private readonly IPathConfiguration _pathConfiguration;

    public EdsFilesProvider(IPathConfiguration pathConfiguration)
    {
        _pathConfiguration = pathConfiguration;
    }

    public string EdsFolder => Path.Combine(_pathConfiguration.AssetsPath, "Eds");

    public IEnumerable<FileInfo> GetFiles()
    {
        var folder = new DirectoryInfo(EdsFolder);
        return folder.Exists ? folder.EnumerateFiles("*.eds", SearchOption.AllDirectories).ToList() : Enumerable.Empty<FileInfo>();
    }
}
