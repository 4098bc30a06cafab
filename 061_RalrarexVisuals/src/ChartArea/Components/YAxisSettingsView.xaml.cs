using System.Windows.Controls;

namespace Ralrarex.Visuals.ChartArea.Components;

/// <summary>
/// The Y axis range and direction a user sets for a chart area.
/// </summary>
public partial class YAxisSettingsView : UserControl
{
    public YAxisSettingsView()
    {
        InitializeComponent();
    }
}
