using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Groups.RightPane;

/// <inheritdoc />
public partial class MeasurementValueView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementValueView"/> class.
    /// </summary>
    public MeasurementValueView()
    {
        // Loads the layout defined in markup; without it the view stays empty.
        this.InitializeComponent();
    }
}
