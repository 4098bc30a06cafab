/*
 * WPF user control whose constructor loads its layout from the paired XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

public partial class RawCanDocView : UserControl
{
    public RawCanDocView()
    {
        InitializeComponent();
    }
}
