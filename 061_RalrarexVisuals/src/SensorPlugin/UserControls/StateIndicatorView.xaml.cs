/*
 * Code-behind for a WPF user control; its constructor just builds the XAML-defined visual tree.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// Interaction logic for StateIndicatorView.xaml
    /// </summary>
    public partial class StateIndicatorView : UserControl
    {
        public StateIndicatorView()
        {
            InitializeComponent();
        }
    }
}
