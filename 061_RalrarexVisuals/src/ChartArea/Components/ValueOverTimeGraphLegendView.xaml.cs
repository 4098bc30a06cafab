using System.Windows.Controls;

namespace Ralrarex.Visuals.ChartArea.Components;

/// <summary>
/// Interaction logic for ValueOverTimeGraphLegendView.xaml
/// </summary>
public partial class ValueOverTimeGraphLegendView : UserControl
{
    public ValueOverTimeGraphLegendView()
    {
        // Loads the legend's markup layout, which holds all of its content.
        InitializeComponent();
    }
}
