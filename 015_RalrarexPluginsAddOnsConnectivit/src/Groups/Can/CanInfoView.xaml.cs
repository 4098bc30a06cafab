using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    /// <summary>
    /// Interaction logic for CanInfoView.xaml
    /// </summary>
    public partial class CanInfoView : UserControl
    {
        public CanInfoView()
        {
            // Loads the XAML; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
