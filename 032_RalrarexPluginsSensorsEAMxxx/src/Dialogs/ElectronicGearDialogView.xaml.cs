/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Dialogs;

public partial class ElectronicGearDialogView : UserControl
{
    public ElectronicGearDialogView()
    {
        InitializeComponent();
    }
}
