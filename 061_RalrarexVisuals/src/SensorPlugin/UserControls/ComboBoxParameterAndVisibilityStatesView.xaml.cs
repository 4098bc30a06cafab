using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class ComboBoxParameterAndVisibilityStatesView : UserControl
{
    public ComboBoxParameterAndVisibilityStatesView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
