/*
 * Holds a copied list of column pairs for the two-column list template.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class TwoColumnListViewModel : ViewModelBase
{
    private int _width;

    public TwoColumnListViewModel(List<ColumnViewModel> items)
    {
        Items = new ObservableCollection<ColumnViewModel>(items);
    }

    public ObservableCollection<ColumnViewModel> Items { get; }

    public override int Width
    {
        get => _width;
        // Setting the width pushes the same value to every current row, so all pairs share it;
        // rows added to Items later keep their own width.
        set
        {
            _width = value;
            foreach (var item in Items) item.Width = _width;
        }
    }
}
