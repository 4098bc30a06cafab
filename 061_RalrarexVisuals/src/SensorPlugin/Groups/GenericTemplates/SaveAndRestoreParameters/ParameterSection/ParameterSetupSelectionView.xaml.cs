/*
 * Code-behind for a WPF user control of the same shape, where construction only builds the visual
 * tree declared in XAML through the generated InitializeComponent call.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection
{
    /// <summary>
    /// Interaction logic for ParameterSetupSelectionView.xaml.
    /// </summary>
    public partial class ParameterSetupSelectionView : UserControl
    {
        public ParameterSetupSelectionView()
        {
            InitializeComponent();
        }
    }
}
