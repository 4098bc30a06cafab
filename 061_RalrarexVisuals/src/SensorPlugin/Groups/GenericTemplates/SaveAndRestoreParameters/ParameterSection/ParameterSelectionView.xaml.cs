/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its
 * paired XAML file, adding no state or logic.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection
{
    /// <summary>
    /// Interaction logic for ParameterSelectionView.xaml.
    /// </summary>
    public partial class ParameterSelectionView : UserControl
    {
        public ParameterSelectionView()
        {
            InitializeComponent();
        }
    }
}
