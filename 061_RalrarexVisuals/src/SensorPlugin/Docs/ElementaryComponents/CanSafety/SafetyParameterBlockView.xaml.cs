/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety;

public partial class SafetyParameterBlockView : UserControl
{
    public SafetyParameterBlockView()
    {
        InitializeComponent();
    }
}
