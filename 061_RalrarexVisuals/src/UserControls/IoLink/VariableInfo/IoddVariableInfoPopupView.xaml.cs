/*
 * WPF user control whose content comes from its XAML, loaded by the constructor's single call.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.IoLink.VariableInfo
{
    public partial class IoddVariableInfoPopupView : UserControl
    {
        public IoddVariableInfoPopupView()
        {
            InitializeComponent();
        }
    }
}
