using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels.SpecialCase;

public partial class TwoPointTeachSp1SpecialCaseView : UserControl
{
    public TwoPointTeachSp1SpecialCaseView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
