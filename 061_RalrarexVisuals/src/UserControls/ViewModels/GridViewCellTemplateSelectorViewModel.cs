/*
 * Picks how each data grid cell is drawn without returning a data template. It takes the cell's
 * column display index and looks up the matching cell view model in the row. It then sets the
 * cell's control template from that view model's resource key and makes the view model the cell's
 * data context.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Visuals.UserControls.Views;

namespace Ralrarex.Visuals.UserControls.ViewModels;

public class GridViewCellTemplateSelectorViewModel : DataTemplateSelector
{
    private readonly Views.GridView _gridView;

    public GridViewCellTemplateSelectorViewModel(Views.GridView gridView)
    {
        _gridView = gridView;
    }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is null)
        {
            return null;
        }

        if (item is GridViewRowViewModel rowVm)
        {
            if (((container as ContentPresenter)?.Parent as DataGridCell) is { Column: not null } cell)
            {
                int index = cell.Column.DisplayIndex;
                // A row with fewer cells than columns leaves the extra cells untouched.
                if (index < rowVm.Cells.Count)
                {
                    var templateKey = rowVm.Cells[index].TemplateKey;
                    cell.Template = _gridView.TryFindResource(templateKey) as ControlTemplate;

                    cell.DataContext = rowVm.Cells[index];
                }
            }
        }

        // The result is always null; all of the work is done through side effects on the
        // DataGridCell.
        return null;
    }
}
