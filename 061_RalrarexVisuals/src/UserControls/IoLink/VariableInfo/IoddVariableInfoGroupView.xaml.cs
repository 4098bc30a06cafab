/*
 * WPF user control with no code-behind logic; its constructor loads the paired XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.IoLink.VariableInfo
{
    public partial class IoddVariableInfoGroupView : UserControl
    {
        public IoddVariableInfoGroupView()
        {
            InitializeComponent();
        }
    }
}
