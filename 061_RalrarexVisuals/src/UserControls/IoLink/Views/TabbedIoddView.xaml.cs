/*
 * Pushes edited text from TextBox and ComboBox controls to their bound source when Return is
 * released, or when a ComboBox selects one of its own items. It also opens a Rectangle's context
 * menu on a left click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Ralrarex.Visuals.UserControls.IoLink.Views
{
    public partial class TabbedIoddView
    {
        public TabbedIoddView()
        {
            InitializeComponent();
        }

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (sender is TextBox textBox)
                {
                    // The null-conditional call skips controls whose Text has no binding.
                    textBox.GetBindingExpression(TextBox.TextProperty)
                           ?.UpdateSource();
                }

                if (sender is ComboBox comboBox)
                {
                    comboBox.GetBindingExpression(ComboBox.TextProperty)
                            ?.UpdateSource();
                }
            }
        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The SelectedItem must be in Items, so a null or outside selection pushes nothing.
            if (sender is ComboBox comboBox &&
                comboBox.Items.Contains(comboBox.SelectedItem))
            {
                comboBox.GetBindingExpression(ComboBox.TextProperty)
                        ?.UpdateSource();
            }
        }

        private void UIElement_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is Rectangle rectangle)
            {
                rectangle.ContextMenu.IsOpen = true;
            }
        }
    }
}
