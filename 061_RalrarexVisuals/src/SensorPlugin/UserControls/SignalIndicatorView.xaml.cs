using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class SignalIndicatorView : UserControl
{
    public SignalIndicatorView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
