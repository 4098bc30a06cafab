/*
 * WPF user control whose content is defined entirely in its paired XAML file.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters
{
    public partial class SaveAndRestoreParameterGroupView : UserControl
    {
        public SaveAndRestoreParameterGroupView()
        {
            // Builds the control tree from the XAML.
            InitializeComponent();
        }
    }
}
