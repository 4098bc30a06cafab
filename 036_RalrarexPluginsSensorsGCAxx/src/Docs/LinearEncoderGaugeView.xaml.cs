using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs;

/// <summary>
/// The gauge of the document's device (its plainest form).
/// </summary>
public partial class LinearEncoderGaugeView : UserControl
{
    public LinearEncoderGaugeView()
    {
        InitializeComponent();
    }
}
