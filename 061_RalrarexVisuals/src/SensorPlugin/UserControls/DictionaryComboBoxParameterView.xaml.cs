using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public partial class DictionaryComboBoxParameterView : UserControl
{
    public DictionaryComboBoxParameterView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
