/*
 * Code-behind for a grid-based view. Keypad plus and minus keys are typed into text boxes as
 * characters, and Enter pushes a text box's or combo box's text to its binding source. The grid's
 * context menu is filled from the clicked row item's own menu entries. Focus events set an
 * IsEditing flag on a value editor's view model.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Visuals.UserControls.ViewModels;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public partial class CanOpenTableMenuView
    {
        public CanOpenTableMenuView()
        {
            InitializeComponent();
        }

        private void UIElement_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Key.Add and Key.Subtract are the numeric keypad keys. The event is marked handled
            // even when the sender is not a TextBox, so the key is not routed any further.
            if (e.Key == Key.Add || e.Key == Key.Subtract)
            {
                if (sender is TextBox textBox)
                {
                    var symbol = e.Key == Key.Add ? "+" : "-";
                    // The text is replaced as a whole, so the caret is placed again afterwards.
                    // For example, "12" with the caret at 1 becomes "1+2" with the caret at 2.
                    var cursorPosition = textBox.CaretIndex;
                    textBox.Text = textBox.Text.Insert(cursorPosition, symbol);
                    textBox.CaretIndex = cursorPosition + symbol.Length;
                }
                e.Handled = true;
            }
        }

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (sender is TextBox textBox)
                {
                    // Writes the current text to the bound source without waiting for the
                    // binding's own update trigger.
                    textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                }

                if (sender is ComboBox comboBox)
                {
                    comboBox.GetBindingExpression(ComboBox.TextProperty)?.UpdateSource();
                }
            }
        }

        private void DataViewBase_OnShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only rows under a LightweightCellEditor whose row object is an IIoddItem get added
            // entries. Otherwise, the menu is left as it is.
            var item = (e.TargetElement as LightweightCellEditor)?.RowData.Row as IIoddItem;
            if (item == null)
            {
                return;
            }

            item.ContextMenu.ForEach(x =>
            {
                var barButtonItem = new BarButtonItem
                {
                    Content = x.Header,
                    IsEnabled = x.IsEnabled,
                    Command = x.Command,
                    GlyphSize = GlyphSize.Custom,
                    CustomGlyphSize = new System.Windows.Size(0, 0)
                };
                e.Customizations.Add(barButtonItem);
            });
        }

        private void UIElement_OnGotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            SetIsEditing(sender, true);
        }

        private void UIElement_OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            SetIsEditing(sender, false);
        }

        private void UIElement_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetIsEditing(sender, true);
        }

        private void UIElement_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetIsEditing(sender, false);
        }

        /// <summary>
        /// Senders that are not a FrameworkElement, or whose DataContext is not a
        /// ValueEditorViewModel, are ignored.
        /// </summary>
        private void SetIsEditing(object sender, bool value)
        {
            if (sender is System.Windows.FrameworkElement uiElement)
            {
                if (uiElement.DataContext is ValueEditorViewModel viewModel)
                {
                    viewModel.IsEditing = value;
                }
            }
        }
    }
}
