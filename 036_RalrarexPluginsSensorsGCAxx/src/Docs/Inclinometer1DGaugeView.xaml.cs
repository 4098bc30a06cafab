using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs;

/// <summary>
/// The gauge of the document's device (its plainest form).
/// </summary>
public partial class Inclinometer1DGaugeView : UserControl
{
    public Inclinometer1DGaugeView()
    {
        InitializeComponent();
    }
}
