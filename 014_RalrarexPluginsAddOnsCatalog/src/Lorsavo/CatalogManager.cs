/*
 * Finds version folders by name alone, reads catalog.json from the chosen one and swaps it in as
 * Catalog. Start and InstallCatalog both go through Read, which turns any failure into null, and
 * ChangeCatalog, which ignores null, so a catalog that cannot be read leaves the current one in
 * place. RemoveCatalogUpdates deletes folders on disk but does not change Catalog.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.App;
using Ralrarex.Common.Logging;

namespace Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

/// <summary>
/// Keeps the catalogs in the catalog folder, one sub folder per version (yyyyMMdd, as the backend
/// numbers them) holding catalog.json and the images; the newest is read at start. A catalog file
/// installed later is unpacked into a folder of its version and replaces the current catalog.
/// </summary>
public class CatalogManager : ICatalogManager, IStartableComponent
{
    public const string CatalogFileName = "catalog.json";

    private static readonly ILogger Logger = Logger<CatalogManager>.Create();

    private readonly string _catalogPath;

    public CatalogManager(string catalogPath)
    {
        _catalogPath = catalogPath;
    }

    public IInstalledCatalog Catalog { get; private set; }

    public event EventHandler<CatalogChangedEventArgs> InstalledCatalogChanged;

    public Task Start()
    {
        var newest = VersionFolders().OrderByDescending(folder => folder.Version).FirstOrDefault();
        // With no folders FirstOrDefault yields the default tuple (0, null), so a null Path means
        // nothing is installed.
        if (newest.Path == null)
        {
            Logger.Warning($"No catalog installed in {_catalogPath}.");
        }
        else
        {
            ChangeCatalog(Read(newest.Version, newest.Path));
        }

        return Task.CompletedTask;
    }

    public void InstallCatalog(string catalogFile)
    {
        // The folder is named by the version number, so VersionFolders finds it later only if that
        // number has eight digits.
        var version = CatalogInfo.ExtractVersionFromFileName(Path.GetFileName(catalogFile));
        var directory = Path.Combine(_catalogPath, version.ToString());
        // Overwriting lets a file of an already installed version replace that folder's files.
        ZipFile.ExtractToDirectory(catalogFile, directory, true);
        ChangeCatalog(Read(version, directory));
    }

    public void RemoveCatalogUpdates()
    {
        // Oldest first, so only the lowest-numbered folder survives.
        foreach (var folder in VersionFolders().OrderBy(folder => folder.Version).Skip(1))
        {
            Directory.Delete(folder.Path, true);
        }
    }

    private (int Version, string Path)[] VersionFolders()
    {
        if (!Directory.Exists(_catalogPath))
        {
            return Array.Empty<(int, string)>();
        }

        // Only names of eight characters that parse as an int count; other folders are ignored.
        return Directory.GetDirectories(_catalogPath)
            .Select(path => (Name: Path.GetFileName(path), Path: path))
            .Where(folder => folder.Name.Length == 8 && int.TryParse(folder.Name, out _))
            .Select(folder => (int.Parse(folder.Name), folder.Path))
            .ToArray();
    }

    private static IInstalledCatalog Read(int version, string directory)
    {
        var file = Path.Combine(directory, CatalogFileName);
        try
        {
            var structure = JsonConvert.DeserializeObject<CatalogStructure>(File.ReadAllText(file));
            // A file holding the JSON literal null gives no catalog.
            return structure == null ? null : new InstalledCatalog(version, structure, directory);
        }
        catch (Exception e)
        {
            Logger.Error(e, $"The catalog {file} could not be read.");
            return null;
        }
    }

    private void ChangeCatalog(IInstalledCatalog catalog)
    {
        if (catalog == null)
        {
            return;
        }

        var oldCatalog = Catalog;
        Catalog = catalog;
        // The first change passes null as the old catalog.
        InstalledCatalogChanged?.Invoke(this, new CatalogChangedEventArgs(oldCatalog, catalog));
    }
}
