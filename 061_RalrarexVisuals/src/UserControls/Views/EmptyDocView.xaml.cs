/*
 * Code-behind for a WPF user control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class EmptyDocView : UserControl
{
    public EmptyDocView()
    {
        InitializeComponent();
    }
}
