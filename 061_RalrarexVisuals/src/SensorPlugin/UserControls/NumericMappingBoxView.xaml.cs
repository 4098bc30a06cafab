using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class NumericMappingBoxView : UserControl
{
    public NumericMappingBoxView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
