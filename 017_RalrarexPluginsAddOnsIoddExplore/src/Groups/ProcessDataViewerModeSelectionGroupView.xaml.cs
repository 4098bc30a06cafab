/*
 * Constructs a WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public partial class ProcessDataViewerModeSelectionGroupView : UserControl
    {
        public ProcessDataViewerModeSelectionGroupView()
        {
            InitializeComponent();
        }
    }
}
