using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs;

/// <summary>
/// Interaction logic for EncoderGaugeView.xaml
/// </summary>
public partial class EncoderGaugeView : UserControl
{
    public EncoderGaugeView()
    {
        // Loads the XAML markup; without it the view shows nothing.
        InitializeComponent();
    }
}
