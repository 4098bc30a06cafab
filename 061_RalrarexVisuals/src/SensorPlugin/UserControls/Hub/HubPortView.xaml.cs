using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Hub
{
    /// <summary>
    /// Interaction logic for HubPortView.xaml
    /// </summary>
    public partial class HubPortView : UserControl
    {
        public HubPortView()
        {
            // Builds this control's visual tree from its XAML; without it the port draws nothing.
            InitializeComponent();
        }
    }
}
