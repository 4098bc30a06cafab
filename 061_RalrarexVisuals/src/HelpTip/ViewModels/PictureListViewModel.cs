/*
 * Turns group items into picture view models whose image paths are resolved against a base folder.
 * It exposes them, together with a header, for the picture list template.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.HelpTip.Descriptions;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class PictureListViewModel : ViewModelBase
{
    private readonly string _basePath;

    public PictureListViewModel(string header, string basePath, List<HelpTipGroupItem> items)
    {
        _basePath = basePath;
        Header = header;
        // _basePath must be assigned first, because CreatePictureViewModels reads it.
        Items = CreatePictureViewModels(items);
    }

    public bool IsTitled => Items.Any(x => !string.IsNullOrEmpty(x.Header));

    public ObservableCollection<PictureViewModel> Items { get; }
    public string Header { get; set; }


    /// <summary>
    /// Path.Combine joins the base path with each item's relative picture path, so base "help" and
    /// "img\a.png" give "help\img\a.png"; a rooted item path is returned as is. Each item's scale
    /// is passed through unchanged.
    /// </summary>
    private ObservableCollection<PictureViewModel> CreatePictureViewModels(List<HelpTipGroupItem> items)
    {
        var pictures = new ObservableCollection<PictureViewModel>();
        foreach (var helpTipGroupItem in items)
            pictures.Add(new PictureViewModel(helpTipGroupItem.Header,
                Path.Combine(_basePath, helpTipGroupItem.PicturePath), helpTipGroupItem.PictureScale));

        return pictures;
    }
}
