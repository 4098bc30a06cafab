using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase;

public partial class TwoPointTeachSp2SpecialCaseView : UserControl
{
    public TwoPointTeachSp2SpecialCaseView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
