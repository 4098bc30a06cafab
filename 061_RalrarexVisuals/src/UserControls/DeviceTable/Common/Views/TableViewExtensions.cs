/*
 * Supplies an attached boolean property that ties a TextBox's focus and Enter key to the IsEditing
 * flag of its ValueEditorViewModel data context. Setting the property to true subscribes static
 * handlers to the box's key-up and focus events, and setting it back to false removes them.
 * Gaining either kind of focus sets IsEditing, and losing either clears it; elements that are not
 * text boxes are ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views
{
    public class TableViewExtensions
    {
        /// <summary>
        /// WPF calls the change callback only when the effective value changes, so setting true
        /// twice does not subscribe the handlers twice, and the default of false means nothing is
        /// subscribed until true is set.
        /// </summary>
        public static readonly DependencyProperty UseDefaultTextBoxEditingBehaviorProperty =
            DependencyProperty.RegisterAttached("UseDefaultTextBoxEditingBehavior", typeof(bool), typeof(TableViewExtensions),
                new PropertyMetadata(false, OnUseDefaultTextBoxEditingBehaviorChanged));

        public static void SetUseDefaultTextBoxEditingBehavior(DependencyObject element, bool value)
        {
            element.SetValue(UseDefaultTextBoxEditingBehaviorProperty, value);
        }

        public static bool GetUseDefaultTextBoxEditingBehavior(DependencyObject element)
        {
            return (bool)element.GetValue(UseDefaultTextBoxEditingBehaviorProperty);
        }

        private static void OnUseDefaultTextBoxEditingBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBox textBox)
            {
                return;
            }

            var newValue = e.NewValue;

            if (newValue is bool && (bool)newValue)
            {
                EnableDefaultTextBoxEditingBehavior(textBox);
            }
            else
            {
                DisableDefaultTextBoxEditingBehavior(textBox);
            }
        }

        private static void EnableDefaultTextBoxEditingBehavior(TextBox textBox)
        {
            textBox.KeyUp += UIElement_OnKeyUp;
            textBox.GotFocus += UIElement_OnGotFocus;
            textBox.LostFocus += UIElement_OnLostFocus;
            textBox.GotKeyboardFocus += UIElement_OnGotKeyboardFocus;
            textBox.LostKeyboardFocus += UIElement_OnLostKeyboardFocus;
        }

        private static void DisableDefaultTextBoxEditingBehavior(TextBox textBox)
        {
            textBox.KeyUp -= UIElement_OnKeyUp;
            textBox.GotFocus -= UIElement_OnGotFocus;
            textBox.LostFocus -= UIElement_OnLostFocus;
            textBox.GotKeyboardFocus -= UIElement_OnGotKeyboardFocus;
            textBox.LostKeyboardFocus -= UIElement_OnLostKeyboardFocus;
        }

        /// <summary>
        /// Enter clears and then sets IsEditing, so anything watching the flag sees editing end and
        /// start again while the box keeps focus.
        /// </summary>
        private static void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SetIsEditing(sender, false);
                SetIsEditing(sender, true);
            }
        }

        private static void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
        {
            SetIsEditing(sender, true);
        }

        private static void UIElement_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetIsEditing(sender, true);
        }

        private static void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
        {
            SetIsEditing(sender, false);
        }

        private static void UIElement_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetIsEditing(sender, false);
        }

        /// <summary>
        /// Does nothing unless the sender is a FrameworkElement whose data context is a
        /// ValueEditorViewModel.
        /// </summary>
        private static void SetIsEditing(object sender, bool value)
        {
            if (sender is FrameworkElement frameworkElement && frameworkElement.DataContext is ValueEditorViewModel viewModel)
            {
                viewModel.IsEditing = value;
            }
        }
    }
}
