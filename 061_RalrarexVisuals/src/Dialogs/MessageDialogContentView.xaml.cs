/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Automation;
using System.Windows.Controls;

namespace Ralrarex.Visuals.Dialogs;

public partial class MessageDialogContentView : UserControl
{
    public MessageDialogContentView()
    {
        InitializeComponent();
    }
}
