/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents
{
    public partial class StateIndicatorBarView : UserControl
    {
        public StateIndicatorBarView()
        {
            InitializeComponent();
        }
    }
}
