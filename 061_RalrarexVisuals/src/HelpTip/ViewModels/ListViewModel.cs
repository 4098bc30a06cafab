/*
 * Holds a header and a copied collection of group items for the list templates.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.HelpTip.Descriptions;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class ListViewModel : ViewModelBase
{
    public ListViewModel(string header, List<HelpTipGroupItem> items)
    {
        Header = header;
        Items = new ObservableCollection<HelpTipGroupItem>(items);
    }

    /// <summary>
    /// Recomputed on each read: it is true as soon as any item has a non-empty header, which makes
    /// the selector use the titled list template.
    /// </summary>
    public bool IsTitled => Items.Any(x => !string.IsNullOrEmpty(x.Header));
    public ObservableCollection<HelpTipGroupItem> Items { get; }
    public string Header { get; }
}
