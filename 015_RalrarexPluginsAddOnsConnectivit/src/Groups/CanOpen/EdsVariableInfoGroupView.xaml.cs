/*
 * Code-behind of a WPF user control; the constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;
public partial class EdsVariableInfoGroupView : UserControl
{
    public EdsVariableInfoGroupView()
    {
        InitializeComponent();
    }
}
