using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class ComboBoxWithImageParameterView : UserControl
{
    public ComboBoxWithImageParameterView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
