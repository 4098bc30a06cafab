/*
 * WPF user control code-behind with no logic beyond loading its XAML markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

public partial class PendingChangesView : UserControl
{
    public PendingChangesView()
    {
        InitializeComponent();
    }
}
