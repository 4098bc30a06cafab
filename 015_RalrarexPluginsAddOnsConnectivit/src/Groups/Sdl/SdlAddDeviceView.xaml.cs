/*
 * User control whose construction loads its XAML-defined layout and does nothing else.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Sdl
{
    public partial class SdlAddDeviceView : UserControl
    {
        public SdlAddDeviceView()
        {
            InitializeComponent();
        }
    }
}
