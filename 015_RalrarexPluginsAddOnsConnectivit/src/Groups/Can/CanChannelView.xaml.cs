/*
 * WPF user control code-behind whose only work is loading its XAML layout at construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public partial class CanChannelView : System.Windows.Controls.UserControl
    {
        public CanChannelView()
        {
            InitializeComponent();
        }
    }
}
