/*
 * WPF user control whose constructor only loads the markup from its paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public partial class DeviceDocBaseView : UserControl
{
    public DeviceDocBaseView()
    {
        InitializeComponent();
    }
}
