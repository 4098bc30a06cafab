/*
 * WPF user control whose constructor just loads the visual layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Flex
{
    public partial class FlexTableDocBaseView : UserControl
    {
        public FlexTableDocBaseView()
        {
            InitializeComponent();
        }
    }
}
