/*
 * Code-behind whose constructor only builds the control's visual tree from its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Profinet
{
    public partial class ProfinetConnectionView : UserControl
    {
        public ProfinetConnectionView()
        {
            InitializeComponent();
        }
    }
}
