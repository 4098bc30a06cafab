using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

public partial class DisplayedValueView : UserControl
{
    public DisplayedValueView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
