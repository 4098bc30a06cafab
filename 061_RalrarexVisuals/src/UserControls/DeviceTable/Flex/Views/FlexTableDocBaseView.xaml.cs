using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex.Views
{
    /// <summary>
    /// Interaction logic for FlexTableDocBaseView.xaml
    /// 功能界面的基础类
    /// </summary>
    public partial class FlexTableDocBaseView : UserControl
    {
        public FlexTableDocBaseView()
        {
            // Loads the markup layout; without it the control stays empty.
            InitializeComponent();
        }
    }
}
