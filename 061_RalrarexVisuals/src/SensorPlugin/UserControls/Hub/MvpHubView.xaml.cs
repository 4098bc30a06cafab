/*
 * WPF user control code-behind whose only logic loads its XAML layout at construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Hub
{
    /// <summary>
    /// Interaction logic for MvpHubView.xaml
    /// </summary>
    public partial class MvpHubView : UserControl
    {
        public MvpHubView()
        {
            // Without this call the control renders no content.
            InitializeComponent();
        }
    }
}
