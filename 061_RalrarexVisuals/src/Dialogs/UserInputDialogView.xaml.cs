/*
 * Code-behind for an input dialog control: once loaded, it moves keyboard focus forward, and any
 * text box that gains focus gets its whole text selected.
 */
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace Ralrarex.Visuals.Dialogs;

public partial class UserInputDialogView : UserControl
{
    public UserInputDialogView()
    {
        InitializeComponent();
    }

    private void UserInputDialogView_OnLoaded(object sender, RoutedEventArgs e)
    {
        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
    }

    private void TextBox_OnGotFocus(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox tb)
            return;

        // Queued on the dispatcher so the selection runs after the current focus event finishes.
        tb.Dispatcher.BeginInvoke(() => tb.SelectAll());
    }
}
