using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.CanOpen;

/// <inheritdoc />
public partial class DeviceInfoView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceInfoView" /> class.
    /// </summary>
    public DeviceInfoView()
    {
        // Loads the XAML layout; without it the view renders empty.
        InitializeComponent();
    }
}
