/*
 * Code-behind for a WPF user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState
{
    public partial class TeachButtonWithStateBaseView : UserControl
    {
        #region Constructor

        public TeachButtonWithStateBaseView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
