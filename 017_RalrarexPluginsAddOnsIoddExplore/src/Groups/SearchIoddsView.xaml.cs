/*
 * Creates a WPF user control by loading its XAML layout, and does nothing else.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public partial class SearchIoddsView : UserControl
    {
        public SearchIoddsView()
        {
            InitializeComponent();
        }
    }
}
