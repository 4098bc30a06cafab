/*
 * Holds a header and the group items for the groups template. The constructor copies the list into
 * a new collection, so later changes to the passed list do not show.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.HelpTip.Descriptions;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class GroupsViewModel : ViewModelBase
{
    public GroupsViewModel(string header, List<HelpTipGroupItem> items)
    {
        Header = header;
        Items = new ObservableCollection<HelpTipGroupItem>(items);
    }

    public string Header { get; }

    public ObservableCollection<HelpTipGroupItem> Items { get; }
}
