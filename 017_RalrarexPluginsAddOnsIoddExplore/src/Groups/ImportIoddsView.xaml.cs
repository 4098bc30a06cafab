using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

/// <summary>
/// Interaction logic for ImportIoddsView.xaml
/// </summary>
public partial class ImportIoddsView : UserControl
{
    public ImportIoddsView()
    {
        // Builds the screen from ImportIoddsView.xaml; further setup belongs after this call.
        InitializeComponent();
    }
}
