/*
 * Code-behind for a WPF user control defined in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue
{
    public partial class DirectionValueView : UserControl
    {
        public DirectionValueView()
        {
            // Creates the elements declared in the markup.
            InitializeComponent();
        }
    }
}
