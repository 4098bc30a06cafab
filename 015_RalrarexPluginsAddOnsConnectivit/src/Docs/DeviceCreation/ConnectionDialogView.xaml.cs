/*
 * The only constructor loads this WPF control's XAML layout and adds no other behaviour.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

public partial class ConnectionDialogView : UserControl
{
    public ConnectionDialogView()
    {
        InitializeComponent();
    }
}
