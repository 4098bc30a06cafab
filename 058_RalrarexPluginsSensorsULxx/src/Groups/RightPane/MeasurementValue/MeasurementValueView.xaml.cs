namespace Ralrarex.Plugins.Sensors.ULxx.Groups.RightPane.MeasurementValue
{
    using System.Windows.Controls;

    /// <summary>
    /// Measurement value page.
    /// </summary>
    public partial class MeasurementValueView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementValueView"/> class.
        /// </summary>
        public MeasurementValueView()
        {
            // Loads the layout defined in MeasurementValueView.xaml; without this call the control
            // shows nothing.
            InitializeComponent();
        }
    }
}
