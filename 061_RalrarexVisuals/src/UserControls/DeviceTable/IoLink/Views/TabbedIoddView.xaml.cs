/*
 * Event handlers push edits from text boxes and combo boxes into their Text bindings on demand,
 * and open a clicked rectangle's context menu.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using MahApps.Metro.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public partial class TabbedIoddView : UserControl
{
    public TabbedIoddView()
    {
        InitializeComponent();
    }

    private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
    {
        // Only Enter commits the typed text, and the null check skips controls without a Text
        // binding.
        if (e.Key == Key.Enter)
        {
            if (sender is TextBox txt)
                txt.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            if (sender is ComboBox cbx)
                cbx.GetBindingExpression(ComboBox.TextProperty)?.UpdateSource();
        }
    }

    private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The selected text is pushed to the source only when the selection is one of the combo
        // box's items.
        if (sender is ComboBox cbx)
            if (cbx.Items.Contains(cbx.SelectedItem))
                cbx.GetBindingExpression(ComboBox.TextProperty)?.UpdateSource();
    }

    private void UIElement_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (sender is Rectangle rect)
            rect.ContextMenu.IsOpen = true;
    }
}
