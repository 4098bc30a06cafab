/*
 * WPF user control that has no code of its own beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection
{
    public partial class ParameterSectionView : UserControl
    {
        public ParameterSectionView()
        {
            // Builds the control's visual tree from that markup.
            InitializeComponent();
        }
    }
}
