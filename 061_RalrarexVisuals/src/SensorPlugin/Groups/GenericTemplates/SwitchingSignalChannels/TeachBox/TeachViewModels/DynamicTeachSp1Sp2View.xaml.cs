using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;

public partial class DynamicTeachSp1Sp2View : UserControl
{
    public DynamicTeachSp1Sp2View()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
