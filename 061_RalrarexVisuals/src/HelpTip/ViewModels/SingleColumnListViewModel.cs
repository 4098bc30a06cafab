/*
 * Wraps a copy of the given help tips in an observable collection for the single-column list
 * template; later changes to the source list do not show.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class SingleColumnListViewModel : ViewModelBase
{
    public SingleColumnListViewModel(List<IHelpTip> items)
    {
        Items = new ObservableCollection<IHelpTip>(items);
    }

    public ObservableCollection<IHelpTip> Items { get; }
}
