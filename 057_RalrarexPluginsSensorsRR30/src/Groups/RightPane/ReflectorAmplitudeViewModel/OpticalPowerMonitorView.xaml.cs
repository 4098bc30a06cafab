/*
 * WPF user control whose constructor builds its layout from XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.RightPane.ReflectorAmplitudeViewModel;

public partial class ReflectorAmplitudeView : UserControl
{
    public ReflectorAmplitudeView()
    {
        // Without this call the control would show none of its declared content.
        InitializeComponent();
    }
}
