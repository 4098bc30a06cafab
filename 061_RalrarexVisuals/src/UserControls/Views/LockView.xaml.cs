/*
 * Code-behind for a WPF user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class LockView : UserControl
{
    public LockView()
    {
        InitializeComponent();
    }
}
