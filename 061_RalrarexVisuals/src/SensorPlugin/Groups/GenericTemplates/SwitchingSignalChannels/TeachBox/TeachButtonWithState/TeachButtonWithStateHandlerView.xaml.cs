using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;

public partial class TeachButtonWithStateHandlerView : UserControl
{
    public TeachButtonWithStateHandlerView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
