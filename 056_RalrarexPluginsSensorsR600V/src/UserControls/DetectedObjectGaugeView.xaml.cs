/*
 * WPF user control whose constructor only loads its paired XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.UserControls
{
    public partial class DetectedObjectGaugeView : UserControl
    {
        public DetectedObjectGaugeView()
        {
            InitializeComponent();
        }
    }
}
