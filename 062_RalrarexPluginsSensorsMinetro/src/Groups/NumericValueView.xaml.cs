using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.Minetro.Groups;
/// <summary>
/// Interaction logic for NumericValueView.xaml
/// </summary>
public partial class NumericValueView : UserControl
{
    public NumericValueView()
    {
        // Loads the declared XAML layout; without this the panel shows nothing.
        InitializeComponent();
    }
}
