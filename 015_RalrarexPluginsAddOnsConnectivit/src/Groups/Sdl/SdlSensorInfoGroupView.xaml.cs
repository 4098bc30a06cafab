/*
 * Its constructor only calls InitializeComponent, so all of the control's content comes from XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Sdl
{
    public partial class SdlSensorInfoGroupView : UserControl
    {
        public SdlSensorInfoGroupView()
        {
            InitializeComponent();
        }
    }
}
