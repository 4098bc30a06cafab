/*
 * WPF user control code-behind whose only behavior is loading its XAML content.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Dashboard;

/// <summary>
/// Interaction logic for SensorDashboardDocView.xaml
/// </summary>
public partial class SensorDashboardDocView : UserControl
{
    public SensorDashboardDocView()
    {
        // Creates the elements declared in the paired XAML markup.
        InitializeComponent();
    }
}
