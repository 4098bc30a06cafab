/*
 * Code-behind for a WPF user control that only initializes its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class GroupHolderView : UserControl
{
    public GroupHolderView()
    {
        InitializeComponent();
    }
}
