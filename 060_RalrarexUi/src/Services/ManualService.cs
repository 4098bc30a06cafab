/*
 * Loads the manual list once from manuals.json in the assets' help folder when the service is
 * constructed. It looks up each manual's thumbnail as a PNG named after the manual's title in the
 * Thumbnails subfolder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Services.ManualService;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The manuals of Assets/Help/manuals.json; a manual's thumbnail is the PNG file of its title in
/// Assets/Help/Thumbnails.
/// </summary>
public class ManualService : IManualService
{
    private readonly string _thumbnailFolder;

    public ManualService(IPathConfiguration pathConfiguration)
    {
        ManualItems = HelpContent.Read<ManualItem>(pathConfiguration.AssetsPath, "manuals.json");
        _thumbnailFolder = Path.Combine(pathConfiguration.AssetsPath, HelpContent.FolderName, "Thumbnails");
    }

    public IEnumerable<ManualItem> ManualItems { get; }

    public BitmapImage GetThumbnailImage(ManualItem manual)
    {
        var file = Path.Combine(_thumbnailFolder, manual.Title + ".png");
        // A manual without a matching PNG gets null instead of an exception, so callers must
        // handle a missing image.
        return File.Exists(file) ? new BitmapImage(new Uri(file)) : null;
    }
}
