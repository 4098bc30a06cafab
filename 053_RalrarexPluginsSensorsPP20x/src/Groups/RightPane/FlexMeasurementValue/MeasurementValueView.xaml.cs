/*
 * WPF code-behind for a user control whose content comes entirely from its XAML; the class adds no
 * behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane.FlexMeasurementValue
{
    /// <summary>
    /// Interaction logic for MeasurementValueView.xaml
    /// </summary>
    public partial class MeasurementValueView : UserControl
    {
        public MeasurementValueView()
        {
            // Loads the XAML-declared element tree, so its named elements exist after
            // construction.
            InitializeComponent();
        }
    }
}
