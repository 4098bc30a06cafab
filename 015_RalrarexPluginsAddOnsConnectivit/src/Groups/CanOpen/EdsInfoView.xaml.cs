/*
 * WPF user control code-behind; the constructor only builds the XAML-declared visual tree.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public partial class EdsInfoView : UserControl
{
    public EdsInfoView()
    {
        InitializeComponent();
    }
}
