/*
 * WPF user control code-behind that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Groups.RightPane
{
    public partial class MeasurementValueView : UserControl
    {
        public MeasurementValueView()
        {
            // Builds the XAML-declared content; without it the control stays empty.
            InitializeComponent();
        }
    }
}
