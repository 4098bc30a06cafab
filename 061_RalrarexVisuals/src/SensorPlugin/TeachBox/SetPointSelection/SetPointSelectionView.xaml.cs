/*
 * Code-behind for the set point selection control; it only loads the markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.SetPointSelection
{
    public partial class SetPointSelectionView : UserControl
    {
        public SetPointSelectionView()
        {
            InitializeComponent();
        }
    }
}
