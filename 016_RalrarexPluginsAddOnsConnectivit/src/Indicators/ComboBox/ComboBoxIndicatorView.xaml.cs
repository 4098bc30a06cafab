/*
 * WPF user control whose constructor loads its layout from the paired XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ComboBox;

public partial class ComboBoxIndicatorView : UserControl
{
    public ComboBoxIndicatorView()
    {
        InitializeComponent();
    }
}
