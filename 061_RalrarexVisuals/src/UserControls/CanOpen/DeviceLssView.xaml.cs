using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.CanOpen;

/// <inheritdoc />
public partial class DeviceLssView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceLssView" /> class.
    /// </summary>
    public DeviceLssView()
    {
        // Builds the markup-defined layout; named elements are null before this runs.
        InitializeComponent();
    }
}
