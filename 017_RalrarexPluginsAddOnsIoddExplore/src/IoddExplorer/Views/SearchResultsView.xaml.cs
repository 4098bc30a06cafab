/*
 * WPF user control whose constructor only builds its XAML-declared content, adding no behaviour.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.Views;

public partial class SearchResultsView : UserControl
{
    public SearchResultsView()
    {
        this.InitializeComponent();
    }
}
