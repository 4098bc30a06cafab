/*
 * Creates this WPF user control, with InitializeComponent loading its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

public partial class IoddVariableInfoView : UserControl
{
    public IoddVariableInfoView()
    {
        InitializeComponent();
    }
}
