/*
 * Code-behind for the teach button view; it only loads the markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState
{
    public partial class TeachButtonWithStateBaseView : UserControl
    {
        public TeachButtonWithStateBaseView()
        {
            InitializeComponent();
        }
    }
}
