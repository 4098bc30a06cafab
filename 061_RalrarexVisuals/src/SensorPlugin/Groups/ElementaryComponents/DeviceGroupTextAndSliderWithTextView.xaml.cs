/*
 * Code-behind of the labelled slider with text; it only loads the paired XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupTextAndSliderWithTextView : UserControl
{
    public DeviceGroupTextAndSliderWithTextView()
    {
        InitializeComponent();
    }
}
