using System.Windows.Controls;

namespace Ralrarex.Visuals.HelpTip.Views
{
    /// <summary>
    /// Interaction logic for HelpTipView.xaml
    /// </summary>
    public partial class HelpTipView : UserControl
    {
        public HelpTipView()
        {
            // Loads the markup layout; without this call the panel shows nothing.
            InitializeComponent();
        }
    }
}
