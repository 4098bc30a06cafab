/*
 * WPF user control whose content comes entirely from its XAML markup, with no code-behind logic.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;

/// <summary>
/// Interaction logic for TileTitleConfigurationView.xaml
/// </summary>
public partial class TileTitleConfigurationView : UserControl
{
    public TileTitleConfigurationView()
    {
        // Builds the control's visual tree from the XAML; named elements do not exist until this
        // call.
        InitializeComponent();
    }
}
