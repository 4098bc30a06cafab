/*
 * Builds a WPF user control from its XAML markup and adds no logic of its own.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public partial class ParameterFolderView : UserControl
    {
        public ParameterFolderView()
        {
            InitializeComponent();
        }
    }
}
