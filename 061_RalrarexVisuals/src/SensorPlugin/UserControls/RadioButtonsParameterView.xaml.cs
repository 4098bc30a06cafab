/*
 * Code-behind for a WPF user control whose constructor only loads the control's XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// Interaction logic for RadioButtonsParameterView.xaml
    /// </summary>
    public partial class RadioButtonsParameterView : UserControl
    {
        public RadioButtonsParameterView()
        {
            InitializeComponent();
        }
    }
}
