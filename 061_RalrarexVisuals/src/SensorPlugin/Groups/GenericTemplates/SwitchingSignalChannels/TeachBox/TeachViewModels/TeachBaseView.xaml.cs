using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;

/// <summary>
/// Common User Control for all Teach Fixed View models.
/// </summary>
public partial class TeachBaseView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TeachBaseView"/> class.
    /// </summary>
    public TeachBaseView()
    {
        // Loads the XAML content, which must happen before any named element is used.
        InitializeComponent();
    }
}
