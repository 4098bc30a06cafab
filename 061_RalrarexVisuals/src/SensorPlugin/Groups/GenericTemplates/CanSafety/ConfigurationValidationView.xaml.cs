/*
 * WPF user control whose code-behind only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;

public partial class ConfigurationValidationView : UserControl
{
    public ConfigurationValidationView()
    {
        // Without this call the XAML-declared content is never built.
        InitializeComponent();
    }
}
