/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its paired
 * XAML file.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public partial class ImportedIoddsOverviewView : UserControl
    {
        public ImportedIoddsOverviewView()
        {
            InitializeComponent();
        }
    }
}
