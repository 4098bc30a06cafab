/*
 * Code-behind for the firmware update dialog's view, which only loads its XAML-defined controls on
 * construction.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Dialogs
{
    /// <summary>
    /// Interaction logic for FirmwareUpdateDialogView.xaml
    /// </summary>
    public partial class FirmwareUpdateDialogView : UserControl
    {
        public FirmwareUpdateDialogView()
        {
            InitializeComponent();
        }
    }
}
