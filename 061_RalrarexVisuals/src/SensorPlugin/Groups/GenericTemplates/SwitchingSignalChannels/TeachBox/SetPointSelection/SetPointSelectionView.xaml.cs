/*
 * WPF code-behind for a user control whose layout lives entirely in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.SetPointSelection;

public partial class SetPointSelectionView : UserControl
{
    /// <summary>
    /// InitializeComponent loads the XAML content; without it the control renders empty.
    /// </summary>
    public SetPointSelectionView() 
        => InitializeComponent();
}
