/*
 * Code-behind for TeachBaseView; the constructor only loads the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachViewModels
{
    /// <summary>
    /// Interaction logic for TeachBaseView.xaml
    /// </summary>
    public partial class TeachBaseView : UserControl
    {
        public TeachBaseView()
        {
            InitializeComponent();
        }
    }
}
