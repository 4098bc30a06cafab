/*
 * Creates a WPF user control; InitializeComponent builds its content from XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public partial class ProcessDataOctetCompactView : UserControl
{
    public ProcessDataOctetCompactView()
    {
        InitializeComponent();
    }
}
