/*
 * WPF user control whose code-behind only loads its XAML markup when constructed.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public partial class DeviceDocStretchBaseView : UserControl
{
    public DeviceDocStretchBaseView()
    {
        InitializeComponent();
    }
}
