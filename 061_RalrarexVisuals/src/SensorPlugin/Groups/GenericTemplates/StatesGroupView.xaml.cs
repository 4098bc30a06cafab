using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public partial class StatesGroupView : UserControl
{
    public StatesGroupView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
