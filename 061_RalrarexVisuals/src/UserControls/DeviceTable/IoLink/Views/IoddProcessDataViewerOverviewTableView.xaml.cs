using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using DevExpress.Xpf.Grid;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public partial class IoddProcessDataViewerOverviewTableView : UserControl
{
    public IoddProcessDataViewerOverviewTableView()
    {
        InitializeComponent();
    }

    #region Upper cell handling
    /// <summary>
    /// On Enter this is the point to initiate an update.
    /// We can't do it on LostFocus only since then the change would come too late.
    /// However, the value might not have changed yet within this event handler - that's the main reason why on LostFocus the update is still needed.
    /// </summary>
    private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter &&
            sender is TextBox)
        {
            // Is invoked only when we are currently editing the object
            SetIsEditing(sender, false);
            // Going to false first lets the view model treat Enter as the end of an edit. Going
            // back to true keeps the box in editing mode, since focus has not moved.
            SetIsEditing(sender, true);
        }
    }

    /// <summary>
    /// This seems to be a minor addition since LostFocus takes care about that too, but without it, there's a delay noticable in showing/hiding the TextBox when the control is clicked repeatedly
    /// </summary>
    private void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
    {
        SetIsEditing(sender, true);
    }

    /// <summary>
    /// Keyboard focus and logical focus can both fire for one change. Each sets the same value, so
    /// a repeat does no harm.
    /// </summary>
    private void UIElement_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        SetIsEditing(sender, true);
    }

    private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
    {
        SetIsEditing(sender, false);
    }

    private void UIElement_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        SetIsEditing(sender, false);
    }

    private void SetIsEditing(object sender, bool value)
    {
        // Elements whose DataContext is not a ValueEditorViewModel are ignored.
        if (sender is FrameworkElement element
            && element.DataContext is ValueEditorViewModel viewModel)
        {
            viewModel.IsEditing = value;
        }
    }
    #endregion

    private void DataViewBase_OnShowGridMenu(object sender, GridMenuEventArgs e)
    {
        // Only cells of rows that are IItemViewModel get extra items. Other targets keep the
        // default menu.
        if (e.TargetElement is not LightweightCellEditor { RowData.Row: Common.ViewModels.IItemViewModel row })
            return;

        // Items are added in the row's own menu order. An empty menu adds nothing.
        row.ContextMenu.ForEach(it => e.Customizations.Add(it.ToDevExpressContextMenuItem()));
    }
}
