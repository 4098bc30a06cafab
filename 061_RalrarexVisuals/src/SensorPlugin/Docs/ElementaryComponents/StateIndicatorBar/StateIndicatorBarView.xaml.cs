/*
 * Code-behind for a user control whose only behaviour is loading the content declared in its XAML
 * from the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.StateIndicatorBar;

/// <summary>
/// Interaction logic for StateIndicatorBarView.xaml
/// </summary>
public partial class StateIndicatorBarView : UserControl
{
    public StateIndicatorBarView()
    {
        InitializeComponent();
    }
}
