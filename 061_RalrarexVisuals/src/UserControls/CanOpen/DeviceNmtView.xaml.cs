using System.Windows.Controls;
namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// Interaction logic for DeviceNmtView.xaml
    /// </summary>
    public partial class DeviceNmtView : UserControl
    {
        public DeviceNmtView()
        {
            // Loads the content defined in the XAML; without it the control renders empty.
            InitializeComponent();
        }
    }
}
