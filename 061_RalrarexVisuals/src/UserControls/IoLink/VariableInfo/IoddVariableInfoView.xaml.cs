/*
 * WPF user control; the constructor builds the element tree declared in the matching XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.IoLink.VariableInfo
{
    public partial class IoddVariableInfoView : UserControl
    {
        public IoddVariableInfoView()
        {
            InitializeComponent();
        }
    }
}
