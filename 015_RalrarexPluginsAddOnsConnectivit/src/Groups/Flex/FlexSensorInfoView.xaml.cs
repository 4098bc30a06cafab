using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex;

/// <summary>
/// The Flex Sensor info view class.
/// </summary>
public partial class FlexSensorInfoView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FlexSensorInfoView"/> class.
    /// </summary>
    public FlexSensorInfoView()
    {
        // Builds the controls declared in XAML; skipping it leaves the view blank.
        InitializeComponent();
    }
}
