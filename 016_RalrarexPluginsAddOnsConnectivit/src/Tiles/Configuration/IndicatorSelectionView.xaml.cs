using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;

/// <summary>
///     Interaction logic for IndicatorSelectionView.xaml
/// </summary>
public partial class IndicatorSelectionView : UserControl
{
    /// <summary>
    ///     Constructor
    /// </summary>
    public IndicatorSelectionView()
    {
        // Loads the XAML layout; named elements are null until this runs.
        InitializeComponent();
    }
}
