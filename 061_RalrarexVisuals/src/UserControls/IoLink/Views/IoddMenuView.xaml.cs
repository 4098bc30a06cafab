/*
 * Mirrors focus and keyboard events of editor elements onto the IsEditing flag of the
 * ValueEditorViewModel in each element's DataContext, and fills the grid's context menu from the
 * row item's own entries. Gaining focus sets the flag true and losing focus sets it false.
 * Elements with any other DataContext are ignored. The menu is rebuilt each time it is shown.
 */
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using MoreLinq.Extensions;
using System.Windows;
using System.Windows.Input;

namespace Ralrarex.Visuals.UserControls.IoLink.Views
{
    public partial class IoddMenuView
    {
        public IoddMenuView()
        {
            InitializeComponent();
        }

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && sender is System.Windows.Controls.TextBox)
            {
                // Setting false and then true gives the view model a change to false and back to
                // true while the text box keeps focus.
                SetIsEditing(sender, false);
                SetIsEditing(sender, true);
            }
        }

        private void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
        {
            SetIsEditing(sender, true);
        }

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
            if (!(sender is FrameworkElement element) ||
                !(element.DataContext is ValueEditorViewModel viewmodel))
            {
                return;
            }

            viewmodel.IsEditing = value;
        }

        private void DataViewBase_OnShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only cells whose row data implements IIoddItem get items, so any other target or a
            // null editor leaves the menu unchanged.
            if ((e.TargetElement as LightweightCellEditor)?.RowData.Row is not IIoddItem rowValues)
            {
                return;
            }

            rowValues.ContextMenu.ForEach(x =>
            {
                // Each entry becomes a bar button with the entry's header, enabled state and
                // command, and a custom glyph size of zero by zero.
                var item = new BarButtonItem
                {
                    Content = x.Header,
                    IsEnabled = x.IsEnabled,
                    Command = x.Command,
                    GlyphSize = GlyphSize.Custom,
                    CustomGlyphSize = new Size(0, 0)
                };

                e.Customizations.Add(item);
            });
        }
    }
}
