/*
 * WPF user control code-behind; construction loads the XAML-defined layout and adds no further
 * logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public partial class CanEmcyMessagesView : System.Windows.Controls.UserControl
    {
        public CanEmcyMessagesView()
        {
            InitializeComponent();
        }
    }
}
