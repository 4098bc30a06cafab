/*
 * Marks a SubIndexColumnViewModel as hovered while the mouse is over the element the behavior is
 * attached to. OnAttached subscribes to MouseEnter and MouseLeave, and OnDetaching removes both
 * handlers.
 */
using System.Windows;
using System.Windows.Input;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;
using Microsoft.Xaml.Behaviors;

namespace Ralrarex.Visuals.Utils.ProcessDataViewer;

public class SubIndexColumnHoverBehavior : Behavior<FrameworkElement>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.MouseEnter += OnMouseEnter;
        AssociatedObject.MouseLeave += OnMouseLeave;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.MouseEnter -= OnMouseEnter;
        AssociatedObject.MouseLeave -= OnMouseLeave;
    }

    private void OnMouseEnter(object sender, MouseEventArgs e)
    {
        // The DataContext is read at event time, so a changed context is honored. Elements bound
        // to other view models are ignored.
        if (AssociatedObject.DataContext is SubIndexColumnViewModel subIndexColumnViewModel)
        {
            subIndexColumnViewModel.IsHovered = true;
        }
    }

    private void OnMouseLeave(object sender, MouseEventArgs e)
    {
        if (AssociatedObject.DataContext is SubIndexColumnViewModel subIndexColumnViewModel)
        {
            subIndexColumnViewModel.IsHovered = false;
        }
    }
}
