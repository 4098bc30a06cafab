/*
 * Code-behind of the labelled linear state gauge; it only loads its paired XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupTextAndStateIndicatorGaugeView : UserControl
{
    public DeviceGroupTextAndStateIndicatorGaugeView()
    {
        InitializeComponent();
    }
}
