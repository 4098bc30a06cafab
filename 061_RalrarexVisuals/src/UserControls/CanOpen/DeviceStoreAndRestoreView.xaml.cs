/*
 * Code-behind that only builds the store-and-restore view declared in XAML.
 */
using System.Windows.Controls;
namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// Interaction logic for DeviceStoreAndRestoreView.xaml
    /// </summary>
    public partial class DeviceStoreAndRestoreView : UserControl
    {
        public DeviceStoreAndRestoreView()
        {
            // This must run before any named child element is used.
            InitializeComponent();
        }
    }
}
